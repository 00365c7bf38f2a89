/*
 * Gives a lines collection a sort object, built with it and exposed through its Sort property.
 */
namespace Bellavex.LogParser
{
    public class LineSort
    {  
        public LineSort(Lines logLines)
        {
        }

        public void Sort(int column, bool ascending)
        {
        }

        public void Sort()
        {
        }
    } // end class
} // end namespace
