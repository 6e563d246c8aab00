/*
 * Checks lookup by KVC name on CKVCClass: tagged properties and methods are set, read and called
 * on the instance used, void methods and write-only properties still bind, and unknown names or a
 * nine-parameter method give null.
 */
using ASETool;
using Xunit;

namespace ASETool.Tests
{
    public class KVCTests
    {
        class Counter : CKVCClass
        {
            public string m_Label;

            [KVC("count")]
            public int Count { get; set; }

            /// <summary>
            /// This property is write-only, so Set reaches it but Get gives null.
            /// </summary>
            [KVC("label")]
            public string Label { set { m_Label = value; } }

            [KVC("add", KVCAttribute.KVCType.Method)]
            public int Add(int step)
            {
                return Count += step;
            }
        }

        class Recorder : CKVCClass
        {
            public string m_Last;

            [KVC("record", KVCAttribute.KVCType.Method)]
            public void Record(string text)
            {
                m_Last = text;
            }

            [KVC("clear", KVCAttribute.KVCType.Method)]
            public void Clear()
            {
                m_Last = null;
            }

            /// <summary>
            /// It has nine parameters, so Call gives null instead of 9, as the last test checks.
            /// </summary>
            [KVC("nine", KVCAttribute.KVCType.Method)]
            public int Nine(int a, int b, int c, int d, int e, int f, int g, int h, int i)
            {
                return 9;
            }
        }

        [Fact]
        public void TaggedMembersAreReadWrittenAndCalledOnTheirOwnInstance()
        {
            var tFirst = new Counter();
            var tSecond = new Counter();

            tFirst.Set("count", 1);
            tSecond.Set("count", 10);

            Assert.Equal(1, tFirst.Get("count"));
            // 10 plus 5 gives 15, and the first counter's 1 plus 2 gives 3, so each instance keeps
            // its own value.
            Assert.Equal(15, tSecond.Call("add", 5));
            Assert.Equal(3, tFirst.Call("add", 2));
            Assert.Equal(15, tSecond.Count);
        }

        [Fact]
        public void VoidMethodsAndWriteOnlyPropertiesBind()
        {
            var tRecorder = new Recorder();
            var tCounter = new Counter();

            // Call on a void method gives null but still runs the method.
            Assert.Null(tRecorder.Call("record", "hit"));
            Assert.Equal("hit", tRecorder.m_Last);
            Assert.Null(tRecorder.Call("clear"));
            Assert.Null(tRecorder.m_Last);
            tCounter.Set("label", "north");
            Assert.Equal("north", tCounter.m_Label);
            Assert.Null(tCounter.Get("label"));
        }

        [Fact]
        public void UnknownNamesAndOverlongMethodsAreIgnored()
        {
            var tRecorder = new Recorder();

            // Set ignores an unknown name instead of throwing.
            tRecorder.Set("missing", 1);
            Assert.Null(tRecorder.Get("missing"));
            Assert.Null(tRecorder.Call("missing"));
            Assert.Null(tRecorder.Call("nine", 1, 2, 3, 4, 5, 6, 7, 8, 9));
        }
    }
}
