// The caller's part of the Outlook synchronisation: a data provider over a small data set of its own
// (what the suite's main program does over its database). It hands out copies, as rows read from a
// database would be, and keeps what the synchronisation writes back.
using System;
using System.Collections.Generic;
using Brividor.VelriTra.Office;

/// <summary>
/// Every getter hands out copies, so changes the synchronisation makes to what it reads reach the
/// data only through Create/Modify/Delete. Contacts and appointments take IDs from one counter,
/// starting at 1, so an ID is never used by both kinds.
/// </summary>
class ExampleDataProvider : OutlookSyncDataProvider
{
    public readonly List<GenericAppointment> Appointments = new List<GenericAppointment>();
    public readonly List<GenericContact> Contacts = new List<GenericContact>();
    int nextId = 1;

    public GenericContact AddContact(string surname, string name, string mobile, DateTime? birthDate, Gender sex)
    {
        var contact = new GenericContact { Surname = surname, Name = name, MobilePhone = mobile, BirthDate = birthDate, Sex = sex };
        contact.ID = nextId++;
        contact.Created = contact.LastModified = DateTime.Now;
        Contacts.Add(contact);
        return contact;
    }

    public GenericAppointment AddAppointment(DateTime when, int minutes, string subject, int contactId)
    {
        var appointment = new GenericAppointment { DateTime = when, DurationMinutes = minutes, Subject = subject, Location = "Studio" };
        appointment.ID = nextId++;
        appointment.ContactIDs.Add(contactId);
        appointment.Created = appointment.LastModified = DateTime.Now;
        Appointments.Add(appointment);
        return appointment;
    }

    /// <summary>
    /// The copy gets its own CustomProperties dictionary and ContactIDs list, so adding to them
    /// does not touch the stored row. The dictionary's values themselves are shared.
    /// </summary>
    static GenericAppointment Copy(GenericAppointment a)
    {
        var copy = new GenericAppointment
        {
            ID = a.ID, DateTime = a.DateTime, DurationMinutes = a.DurationMinutes, Subject = a.Subject, Location = a.Location,
            Body = a.Body, Created = a.Created, LastModified = a.LastModified,
            CustomProperties = new Dictionary<string, object>(a.CustomProperties)
        };
        copy.ContactIDs.AddRange(a.ContactIDs);
        return copy;
    }

    static GenericContact Copy(GenericContact c)
    {
        // MemberwiseClone is protected, so it is reached through reflection. It copies every
        // field, and the dictionary is replaced afterwards so the copy does not share it.
        var copy = (GenericContact)c.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, null);
        copy.CustomProperties = new Dictionary<string, object>(c.CustomProperties);
        return copy;
    }

    public override int CreateAppointment(GenericAppointment newAppointment)
    {
        var stored = Copy(newAppointment);
        // Any ID on the incoming object is ignored. The caller's object is not changed, so the
        // returned ID is the only way to learn the new one.
        stored.ID = nextId++;
        Appointments.Add(stored);
        return stored.ID;
    }

    public override bool ModifyAppointment(GenericAppointment appointment)
    {
        int i = Appointments.FindIndex(a => a.ID == appointment.ID);
        if (i < 0)
            return false;
        // Replaces the whole stored row. An unknown ID changes nothing and gives false.
        Appointments[i] = Copy(appointment);
        return true;
    }

    public override bool DeleteAppointment(int id)
    {
        return Appointments.RemoveAll(a => a.ID == id) > 0;
    }

    public override int CreateContact(GenericContact newContact)
    {
        var stored = Copy(newContact);
        stored.ID = nextId++;
        Contacts.Add(stored);
        return stored.ID;
    }

    public override bool ModifyContact(GenericContact contact)
    {
        int i = Contacts.FindIndex(c => c.ID == contact.ID);
        if (i < 0)
            return false;
        Contacts[i] = Copy(contact);
        return true;
    }

    public override bool DeleteContact(int id)
    {
        return Contacts.RemoveAll(c => c.ID == id) > 0;
    }

    public override List<GenericAppointment> GetAllAppointments()
    {
        return Appointments.ConvertAll(Copy);
    }

    public override List<GenericAppointment> GetAppointmentsInRange(DateTime from, DateTime to)
    {
        // Both ends of the range are inclusive.
        return Appointments.FindAll(a => a.DateTime >= from && a.DateTime <= to).ConvertAll(Copy);
    }

    public override int FillAppointmentList(List<GenericAppointment> appointmentsToFill)
    {
        appointmentsToFill.AddRange(GetAllAppointments());
        // Returns the number of stored appointments, which is how many were added, whatever the
        // list held before.
        return Appointments.Count;
    }

    public override List<GenericContact> GetAllContacts()
    {
        return Contacts.ConvertAll(Copy);
    }

    public override List<GenericContact> GetContactsForAppointments(List<GenericAppointment> appointments)
    {
        // A set, so a contact linked to several appointments comes back once.
        var ids = new HashSet<int>();
        foreach (var appointment in appointments)
            ids.UnionWith(appointment.ContactIDs);
        return Contacts.FindAll(c => ids.Contains(c.ID)).ConvertAll(Copy);
    }

    public override int FillContactList(List<GenericContact> contactsToFill)
    {
        contactsToFill.AddRange(GetAllContacts());
        return Contacts.Count;
    }

    public override GenericContact GetContactByID(int contactID)
    {
        var contact = Contacts.Find(c => c.ID == contactID);
        // An unknown ID gives null.
        return contact == null ? null : Copy(contact);
    }
}
