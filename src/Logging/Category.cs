/*
 * Holds a single mutable category name set at construction.
 */
namespace Galnenix.Logging
{
    public class Category
    {
        public string Name { get; set; }
        
        public Category(string name)
        {
            Name = name;
        }
    }
}
