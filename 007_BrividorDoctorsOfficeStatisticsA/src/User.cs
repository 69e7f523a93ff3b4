/*
 * Holds a user's doctor index, name and role. Doctor looks up the matching entry in
 * DatabaseHelper.Doctors and gives null when none matches.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports
{
  public class User
  {
    public int DoctorIndex { get; set; }

    public string Name { get; set; }

    public UserType UserType { get; set; }

    public object Doctor
    {
      get
      {
        foreach (Doctor doctor in DatabaseHelper.Doctors)
        {
          if (doctor.DoctorIndex == this.DoctorIndex)
            return doctor;
        }
        return null;
      }
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
