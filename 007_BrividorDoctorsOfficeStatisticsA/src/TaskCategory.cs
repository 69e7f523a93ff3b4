/*
 * Pairs a numeric ID with a name. ToString returns the name, so converting an instance to text
 * shows just the name.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public class TaskCategory
    {
        public int ID { get; set; }

        public string  Name { get; set; }

        public TaskCategory(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
