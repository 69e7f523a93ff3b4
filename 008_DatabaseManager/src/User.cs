namespace DatabaseManager
{
    /// <summary>
    /// One row of Users: a doctor's or a secretary's login.
    /// </summary>
    public class User
    {
        public int doctorIndex;
        public string name;
        public string mediaPath;
        public bool isSecretary;

        public override string ToString()
        {
            return name;
        }
    }
}
