/*
 * Defines a class carrying one publicly writable name string, null until assigned.
 */
namespace XNAseries2
{
    public class ClassSecParts
    {
        public string name;

        ~ClassSecParts()
        {
        }
    }
}
