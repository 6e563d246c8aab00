/*
 * Contract for reading and writing members by string key.
 */
namespace ASETool
{
    public interface IKVC
    {
        void Set(string attributeName, object obj);

        object Get(string attributeName);
        
    }
}
