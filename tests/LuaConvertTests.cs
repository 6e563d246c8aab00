/*
 * Makes tables with NLua and checks LuaConvert: sequences become arrays, keyed tables become
 * dictionaries and numbers convert to the requested type; an empty table or any wrong key or value
 * type gives a null dictionary, and a wrong array element becomes null.
 */
using ASETool;
using NLua;
using Xunit;

namespace ASETool.Tests
{
    public class LuaConvertTests
    {
        static LuaTable Table(Lua lua, string chunk)
        {
            // The "return " prefix makes the table the first result of DoString.
            return (LuaTable)lua.DoString("return " + chunk)[0];
        }

        [Fact]
        public void TablesBecomeArraysAndDictionaries()
        {
            using (var tLua = new Lua())
            {
                Assert.Equal(new[] { "x", "y" }, LuaConvert.LuaTable2Array<string>(Table(tLua, "{'x', 'y'}")));
                // Lua's 1.0 converts to the int 1.
                Assert.Equal(new[] { 3, 1 }, LuaConvert.LuaTable2Array<int>(Table(tLua, "{3, 1.0}")));

                var tByName = LuaConvert.LuaTable2Dictionary<string, int>(Table(tLua, "{a = 1, b = 2}"));
                Assert.Equal(2, tByName["b"]);

                // A sequence's keys start at 1, so key 2 is "y".
                var tByIndex = LuaConvert.LuaTable2Dictionary<int, string>(Table(tLua, "{'x', 'y'}"));
                Assert.Equal("y", tByIndex[2]);

                var tReal = LuaConvert.LuaTable2Dictionary<string, double>(Table(tLua, "{h = 1.5}"));
                Assert.Equal(1.5, tReal["h"]);
            }
        }

        [Fact]
        public void EmptyTablesAndWrongTypesGiveNull()
        {
            using (var tLua = new Lua())
            {
                Assert.Null(LuaConvert.LuaTable2Array<int>(Table(tLua, "{}")));
                Assert.Null(LuaConvert.LuaTable2Dictionary<string, int>(Table(tLua, "{}")));
                Assert.Null(LuaConvert.LuaTable2Dictionary<int, string>(Table(tLua, "{a = 'x'}")));
                Assert.Null(LuaConvert.LuaTable2Dictionary<string, int>(Table(tLua, "{a = 'x'}")));
                Assert.Null(LuaConvert.LuaTable2Dictionary<string, string>(Table(tLua, "{a = 1}")));
                // The array keeps its length; only the number 2, which is not a string, becomes
                // null.
                Assert.Equal(new[] { "x", null }, LuaConvert.LuaTable2Array<string>(Table(tLua, "{'x', 2}")));
            }
        }
    }
}
