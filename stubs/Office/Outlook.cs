// Stands in for Microsoft Outlook and its automation library (Microsoft.Office.Interop.Outlook): only
// the members Brividor.VelriTra calls. There is no COM under Mono, so `new ApplicationClass()` opens the
// stand-in's store: the default calendar and contacts folders, with each item's fields, links and user
// properties, kept in the XML file that OUTLOOK_STORE names (default: outlook-store.xml in the temp
// folder). Save() and Delete() rewrite the file, so what a sync did can be read afterwards.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderCalendar = 9, olFolderContacts = 10 }

    public enum OlItemType { olAppointmentItem = 1, olContactItem = 2 }

    public enum OlGender { olUnspecified = 0, olFemale = 1, olMale = 2 }

    public enum OlUserPropertyType
    {
        olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7,
        olKeywords = 11, olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19
    }

    public class _Application
    {
        private readonly NameSpace session = new NameSpace(new OutlookStore(OutlookStore.DefaultPath()));

        public NameSpace Session
        {
            get { return session; }
        }
    }

    /// <summary>What `new Outlook.ApplicationClass()` makes: Outlook with its store opened.</summary>
    public class ApplicationClass : _Application
    {
    }

    public class NameSpace
    {
        private readonly OutlookStore store;

        internal NameSpace(OutlookStore store)
        {
            this.store = store;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return store.Folder(folderType);
        }
    }

    public class MAPIFolder
    {
        internal readonly OutlookStore store;
        internal readonly OlDefaultFolders kind;
        internal readonly List<OutlookItem> saved = new List<OutlookItem>();
        private readonly Items items;

        internal MAPIFolder(OutlookStore store, OlDefaultFolders kind)
        {
            this.store = store;
            this.kind = kind;
            items = new Items(this);
        }

        public Items Items
        {
            get { return items; }
        }
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder folder;

        internal Items(MAPIFolder folder)
        {
            this.folder = folder;
        }

        public int Count
        {
            get { return folder.saved.Count; }
        }

        /// <summary>A new item of the folder, in memory until its first Save().</summary>
        public object Add(object type)
        {
            OlItemType itemType = type == null ? (folder.kind == OlDefaultFolders.olFolderCalendar ? OlItemType.olAppointmentItem : OlItemType.olContactItem) : (OlItemType)type;
            if (itemType == OlItemType.olAppointmentItem)
                return new _AppointmentItem(folder);
            return new _ContactItem(folder);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<OutlookItem>(folder.saved).GetEnumerator();
        }
    }

    /// <summary>What appointments and contacts share: id, times, user properties, Save and Delete.</summary>
    public abstract class OutlookItem
    {
        internal readonly MAPIFolder folder;
        internal string entryId;
        internal XElement savedXml;
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        private readonly UserProperties userProperties = new UserProperties();

        internal OutlookItem(MAPIFolder folder)
        {
            this.folder = folder;
        }

        public string EntryID { get { return entryId; } }
        public DateTime CreationTime { get; internal set; }
        public DateTime LastModificationTime { get; internal set; }
        public UserProperties UserProperties { get { return userProperties; } }

        protected T Get<T>(string name, T missing)
        {
            object value;
            return fields.TryGetValue(name, out value) ? (T)value : missing;
        }

        protected void Set(string name, object value)
        {
            fields[name] = value;
        }

        public void Save()
        {
            DateTime now = DateTime.Now;
            if (entryId == null)
            {
                // Here the EntryID is the 32 hex digits of a GUID. Outlook assigns much longer
                // store-specific strings.
                entryId = Guid.NewGuid().ToString("N").ToUpperInvariant();
                CreationTime = now;
            }
            LastModificationTime = now;
            savedXml = ToXml();
            if (!folder.saved.Contains(this))
                folder.saved.Add(this);
            folder.store.Write();
        }

        public void Delete()
        {
            // The item is removed from its folder and from the file outright, whereas Outlook
            // moves it to Deleted Items. The object keeps its EntryID, so a later Save puts it
            // back under the same id.
            if (folder.saved.Remove(this))
                folder.store.Write();
        }

        internal virtual XElement ToXml()
        {
            XElement element = new XElement(folder.kind == OlDefaultFolders.olFolderCalendar ? "Appointment" : "Contact",
                new XAttribute("EntryID", entryId),
                new XAttribute("CreationTime", OutlookStore.Text(CreationTime)),
                new XAttribute("LastModificationTime", OutlookStore.Text(LastModificationTime)));
            foreach (KeyValuePair<string, object> field in fields)
            {
                if (field.Value != null)
                    element.Add(new XElement(field.Key, OutlookStore.Text(field.Value)));
            }
            foreach (UserProperty property in userProperties)
            {
                XElement p = new XElement("UserProperty", new XAttribute("Name", property.Name), new XAttribute("Type", property.Type));
                if (property.Value != null)
                    p.Add(new XText(OutlookStore.Text(property.Value)));
                else
                    p.Add(new XAttribute("Null", "true"));
                element.Add(p);
            }
            return element;
        }

        internal virtual void FromXml(XElement element)
        {
            entryId = (string)element.Attribute("EntryID");
            CreationTime = (DateTime)OutlookStore.Parse((string)element.Attribute("CreationTime"), typeof(DateTime));
            LastModificationTime = (DateTime)OutlookStore.Parse((string)element.Attribute("LastModificationTime"), typeof(DateTime));
            foreach (XElement child in element.Elements())
            {
                if (child.Name == "UserProperty")
                {
                    OlUserPropertyType type = (OlUserPropertyType)Enum.Parse(typeof(OlUserPropertyType), (string)child.Attribute("Type"));
                    UserProperty property = userProperties.Add((string)child.Attribute("Name"), type, null, null);
                    if (child.Attribute("Null") == null)
                        property.Value = child.Value;
                }
                else if (child.Name != "Link")
                {
                    PropertyInfo info = GetType().GetProperty(child.Name.LocalName);
                    if (info != null)
                        fields[child.Name.LocalName] = OutlookStore.Parse(child.Value, info.PropertyType);
                }
            }
            savedXml = element;
        }
    }

    public class _AppointmentItem : OutlookItem
    {
        private readonly Links links;

        internal _AppointmentItem(MAPIFolder folder) : base(folder)
        {
            links = new Links(folder.store);
            DateTime now = DateTime.Now;
            Start = now.Date.AddHours(now.Hour + 1);
            Duration = 30;
        }

        public DateTime Start { get { return Get("Start", DateTime.MinValue); } set { Set("Start", value); } }
        /// <summary>
        /// End is read-only here and is computed from Start and Duration. In Outlook End can be
        /// set, and setting it changes Duration.
        /// </summary>
        public DateTime End { get { return Start.AddMinutes(Duration); } }
        public int Duration { get { return Get("Duration", 0); } set { Set("Duration", value); } }
        public string Subject { get { return Get<string>("Subject", null); } set { Set("Subject", value); } }
        public string Location { get { return Get<string>("Location", null); } set { Set("Location", value); } }
        public string Body { get { return Get<string>("Body", null); } set { Set("Body", value); } }
        public Links Links { get { return links; } }

        internal override XElement ToXml()
        {
            XElement element = base.ToXml();
            foreach (Link link in links)
                element.Add(new XElement("Link", new XAttribute("EntryID", link.entryId), new XAttribute("Name", link.Name ?? "")));
            return element;
        }

        internal override void FromXml(XElement element)
        {
            base.FromXml(element);
            foreach (XElement link in element.Elements("Link"))
                links.list.Add(new Link(folder.store, (string)link.Attribute("EntryID"), (string)link.Attribute("Name")));
        }
    }

    public class _ContactItem : OutlookItem
    {
        internal _ContactItem(MAPIFolder folder) : base(folder)
        {
        }

        public string LastName { get { return Get<string>("LastName", null); } set { Set("LastName", value); } }
        public string FirstName { get { return Get<string>("FirstName", null); } set { Set("FirstName", value); } }
        /// <summary>Outlook's "no birthday" is 1 January 4501.</summary>
        public DateTime Birthday { get { return Get("Birthday", new DateTime(4501, 1, 1)); } set { Set("Birthday", value); } }
        public string Body { get { return Get<string>("Body", null); } set { Set("Body", value); } }
        public string HomeAddress { get { return Get<string>("HomeAddress", null); } set { Set("HomeAddress", value); } }
        public string BusinessAddress { get { return Get<string>("BusinessAddress", null); } set { Set("BusinessAddress", value); } }
        public string OtherAddress { get { return Get<string>("OtherAddress", null); } set { Set("OtherAddress", value); } }
        public string Email1Address { get { return Get<string>("Email1Address", null); } set { Set("Email1Address", value); } }
        public string HomeTelephoneNumber { get { return Get<string>("HomeTelephoneNumber", null); } set { Set("HomeTelephoneNumber", value); } }
        public string BusinessTelephoneNumber { get { return Get<string>("BusinessTelephoneNumber", null); } set { Set("BusinessTelephoneNumber", value); } }
        public string MobileTelephoneNumber { get { return Get<string>("MobileTelephoneNumber", null); } set { Set("MobileTelephoneNumber", value); } }
        public string BusinessFaxNumber { get { return Get<string>("BusinessFaxNumber", null); } set { Set("BusinessFaxNumber", value); } }
        public string Profession { get { return Get<string>("Profession", null); } set { Set("Profession", value); } }
        public OlGender Gender { get { return Get("Gender", OlGender.olUnspecified); } set { Set("Gender", value); } }

        /// <summary>Unless set, "LastName, FirstName" as Outlook files it.</summary>
        public string FileAs
        {
            get
            {
                string fileAs = Get<string>("FileAs", null);
                if (fileAs != null)
                    return fileAs;
                if (string.IsNullOrEmpty(LastName) || string.IsNullOrEmpty(FirstName))
                    return (LastName ?? "") + (FirstName ?? "");
                return LastName + ", " + FirstName;
            }
            set { Set("FileAs", value); }
        }
    }

    public class Links : IEnumerable
    {
        private readonly OutlookStore store;
        internal readonly List<Link> list = new List<Link>();

        internal Links(OutlookStore store)
        {
            this.store = store;
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>Links a saved contact; like Outlook, refuses null and items never saved.</summary>
        public Link Add(object item)
        {
            _ContactItem contact = item as _ContactItem;
            if (contact == null)
                throw new ArgumentException("Only a contact item can be linked", "item");
            if (contact.entryId == null)
                throw new InvalidOperationException("The contact must be saved before it can be linked");
            foreach (Link existing in list)
            {
                if (existing.entryId == contact.entryId)
                    return existing;
            }
            Link link = new Link(store, contact.entryId, contact.FileAs);
            list.Add(link);
            return link;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Link>(list).GetEnumerator();
        }
    }

    public class Link
    {
        private readonly OutlookStore store;
        internal readonly string entryId;

        internal Link(OutlookStore store, string entryId, string name)
        {
            this.store = store;
            this.entryId = entryId;
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The linked contact as the store holds it now, or null if it was deleted.</summary>
        public object Item
        {
            get { return store.Find(entryId); }
        }
    }

    public class UserProperties : IEnumerable
    {
        private readonly List<UserProperty> list = new List<UserProperty>();

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>The property with that name, or null when the item has none.</summary>
        public UserProperty this[object index]
        {
            get
            {
                if (index is int)
                    return list[(int)index - 1];
                foreach (UserProperty property in list)
                {
                    if (string.Equals(property.Name, (string)index, StringComparison.OrdinalIgnoreCase))
                        return property;
                }
                return null;
            }
        }

        public UserProperty Find(string name)
        {
            return this[name];
        }

        public UserProperty Add(string name, OlUserPropertyType type, object addToFolderFields, object displayFormat)
        {
            // addToFolderFields and displayFormat are ignored, so the property exists on this item
            // only. In Outlook, passing true for addToFolderFields also defines the property on
            // the folder.
            if (this[name] != null)
                throw new ArgumentException("The item already has a user property named " + name);
            UserProperty property = new UserProperty(name, type);
            list.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<UserProperty>(list).GetEnumerator();
        }
    }

    public class UserProperty
    {
        private object value;

        internal UserProperty(string name, OlUserPropertyType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }

        /// <summary>Kept in the property's type: numbers as double, dates, yes/no as bool, others as text.</summary>
        public object Value
        {
            get { return value; }
            set
            {
                if (value == null)
                    this.value = null;
                else if (Type == OlUserPropertyType.olNumber || Type == OlUserPropertyType.olCurrency || Type == OlUserPropertyType.olPercent)
                    this.value = value is string ? double.Parse((string)value, CultureInfo.InvariantCulture) : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else if (Type == OlUserPropertyType.olDateTime)
                    this.value = value is string ? OutlookStore.Parse((string)value, typeof(DateTime)) : Convert.ToDateTime(value);
                else if (Type == OlUserPropertyType.olYesNo)
                    this.value = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else
                    this.value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>The store file: one Calendar and one Contacts folder of saved items.</summary>
    internal class OutlookStore
    {
        private readonly string path;
        private readonly MAPIFolder calendar;
        private readonly MAPIFolder contacts;

        internal static string DefaultPath()
        {
            string path = Environment.GetEnvironmentVariable("OUTLOOK_STORE");
            return string.IsNullOrEmpty(path) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "outlook-store.xml") : path;
        }

        internal OutlookStore(string path)
        {
            this.path = path;
            calendar = new MAPIFolder(this, OlDefaultFolders.olFolderCalendar);
            contacts = new MAPIFolder(this, OlDefaultFolders.olFolderContacts);
            if (!File.Exists(path))
                return;
            XElement root = XDocument.Load(path).Root;
            foreach (XElement element in root.Element("Contacts").Elements("Contact"))
            {
                _ContactItem contact = new _ContactItem(contacts);
                contact.FromXml(element);
                contacts.saved.Add(contact);
            }
            foreach (XElement element in root.Element("Calendar").Elements("Appointment"))
            {
                _AppointmentItem appointment = new _AppointmentItem(calendar);
                appointment.FromXml(element);
                calendar.saved.Add(appointment);
            }
        }

        internal MAPIFolder Folder(OlDefaultFolders kind)
        {
            if (kind == OlDefaultFolders.olFolderCalendar)
                return calendar;
            if (kind == OlDefaultFolders.olFolderContacts)
                return contacts;
            // Any other default folder throws here, whereas Outlook returns the inbox, tasks,
            // notes and its other default folders.
            throw new ArgumentException("The Outlook stand-in keeps only the calendar and the contacts");
        }

        internal OutlookItem Find(string entryId)
        {
            foreach (OutlookItem item in contacts.saved)
            {
                if (item.entryId == entryId)
                    return item;
            }
            foreach (OutlookItem item in calendar.saved)
            {
                if (item.entryId == entryId)
                    return item;
            }
            return null;
        }

        /// <summary>Writes every item as it was at its last Save().</summary>
        internal void Write()
        {
            XElement calendarElement = new XElement("Calendar");
            foreach (OutlookItem item in calendar.saved)
                calendarElement.Add(item.savedXml);
            XElement contactsElement = new XElement("Contacts");
            foreach (OutlookItem item in contacts.saved)
                contactsElement.Add(item.savedXml);
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            new XDocument(new XElement("Outlook", calendarElement, contactsElement)).Save(path);
        }

        internal static string Text(object value)
        {
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object Parse(string text, Type type)
        {
            if (type == typeof(DateTime))
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(string))
                return text;
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
