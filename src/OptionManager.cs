using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.Linq;

/// <summary>
/// A class for storing product options as simple key/value pairs.
/// 
/// Sections are simple namespaces for related entries.
/// 
/// Values may be strings, ints, doubles, List(string), or List(double).
/// 
/// Lists of strings or doubles may be stored in a single configuration entry.
/// 
/// Values may have a maximum count, with old values being automatically removed.
/// 
/// Events may be set to monitor changes to the configuration.
/// </summary>

namespace FENVERIA
{
    /// <summary>
    /// Occurs before the specified profile item is changed.
    /// 
    /// Setting the Cancel property to true on the ProfileChangingArgs instance passed to your 
    /// event handler cancels the write process and generates no more events. If you have used more 
    /// than one ProfileManager to write to the same profile, you must cancel each ProfileManager that 
    /// generates an event to fully cancel the write process. For example, if you have two 
    /// ProfileManagers watching the C:\ABC.XML file, both ProfileManagers will throw the event 
    /// and both must have the Cancel property set to true to cancel the writing of that item.
    /// </summary>
    public delegate void ProfileChangingHandler(object sender, ProfileChangingArgs e);

    /// <summary>
    /// Occurs after the specified profile item has been changed.
    /// </summary>
    public delegate void ProfileChangedHandler(object sender, ProfileChangedArgs e);

    /// <summary>
    /// Specifies the type of change to a profile.
    /// </summary>
    public enum ProfileChangeType
    {
        /// <summary>
        /// The section has been removed.
        /// </summary>
        RemoveSection,
        /// <summary>
        /// The entry has been removed.
        /// </summary>
        RemoveEntry,
        /// <summary>
        /// The entry has been changed.
        /// </summary>
        SetValue
    }

    /// <summary>
    /// Class that operates on a XML file as a collection of sections, entries and values.
    /// Type string must be convertible to the section/entry/value type using the static method 
    /// System.Convert.ChangeType(Object, Type).
    /// </summary>
    public class OptionManager
    {
        // a static OptionManager for easy use
        private static OptionManager defOpts = new OptionManager();
        /// <summary>
        /// This path is used by the parameterless SaveTo and ReadFrom. While it is null, both
        /// return true and touch no file.
        /// </summary>
        private static string configFile;

        //
        // instance members
        //
        private XmlDocument doc;
        private string m_name;
        private bool m_readOnly;
        private string rootName;

        //
        // Constructors
        //

        /// <summary>
        /// Creates a new option manager with the specified root element name and no document to manage.
        /// </summary>
        /// <param name="rootName">The name of the root element of the document.</param>
        public OptionManager(string rootName)
        {
            // doc stays null until Read loads a file or the first SetValue creates a document.
            this.rootName = rootName;
            this.doc = null;
        }

        /// <summary>
        /// Creates a new option manager with the default root element name and no document to manage.
        /// </summary>
        public OptionManager()
            : this("FENVERIA_Configuration")
        {
        }

        #region Static methods
        /// <summary>
        /// This shared instance backs every static helper below.
        /// </summary>
        public static OptionManager Opts()
        {
            return defOpts;
        }

        public static string ConfigFile
        {
            get { return configFile; }
            set { configFile = value; }
        }

        public static bool SaveTo()
        {
            return SaveTo(ConfigFile);
        }

        public static bool SaveTo(string path)
        {
            return defOpts.Save(path);
        }

        public static bool ReadFrom()
        {
            return ReadFrom(ConfigFile);
        }

        public static bool ReadFrom(string path)
        {
            return defOpts.Read(path);
        }

        /// <summary>
        /// Each entry of om is read through the string overload and written into the shared
        /// instance. The method returns true even when om has no document.
        /// </summary>
        public static bool AddOptions(OptionManager om)
        {
            string[] sections = om.GetSectionNames();
            if (sections == null)
                return true;
            foreach (string section in sections)
                foreach (string entry in om.GetEntryNames(section))
                {
                    List<string> vals = om.GetValue(section, entry, (List<string>)null);
                    SetVal(section, entry, vals.Count == 1 ? (object)vals[0] : vals);
                }
            return true;
        }

        public static bool AddVal(string section, string entry, object value, int maxElems)
        {
            return defOpts.AddValue(section, entry, value, maxElems);
        }

        public static bool SetVal(string section, string entry, object value)
        {
            return defOpts.SetValue(section, entry, value);
        }

        public static object GetValEnum(string section, string entry, Type enumType, object defVal)
        {
            return defOpts.GetValueEnum(section, entry, enumType, defVal);
        }

        public static bool GetVal(string section, string entry, bool defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static int GetVal(string section, string entry, int defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static long GetVal(string section, string entry, long defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static float GetVal(string section, string entry, float defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static double GetVal(string section, string entry, double defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static string GetVal(string section, string entry, string defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }

        public static List<string> GetVal(string section, string entry, List<string> defVal)
        {
            return defOpts.GetValue(section, entry, defVal);
        }
        #endregion

        /// <summary>
        /// A null path returns true without writing. Any exception, including one thrown because no
        /// document exists yet, makes this return false.
        /// </summary>
        public bool Save(string path)
        {
            if (path == null)
                return true;
            try
            {
                this.doc.Save(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Read(string path)
        {
            if (path == null)
                return true;
            try
            {
                // The previous document is replaced before loading. After a failed load, the
                // settings read so far are gone, reads return their defaults, and the next
                // SetValue rebuilds the root.
                this.doc = new XmlDocument();
                this.doc.Load(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Build an XML path to a section
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        String GetSectionsPath(string section)
        {
            // The path is relative to the root element and matches a section by its name
            // attribute.
            return "section[@name=\"" + section + "\"]";
        }

        /// <summary>
        /// Build an XML path to an entry
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        String GetEntryPath(string entry)
        {
            return "entry[@name=\"" + entry + "\"]";
        }

        public void RemoveEntry(string section, string entry)
        {
            if (this.doc == null)
                return;
            XmlElement rootElement = this.doc.DocumentElement;
            if (rootElement == null)
                return;
            // The entry is searched only inside its named section.
            XmlNode itemNode = rootElement.SelectSingleNode(GetSectionsPath(section) + "/" + GetEntryPath(entry));
            if (itemNode == null)
                return;

            // A Changing handler can veto the removal; then nothing is removed and no Changed
            // event follows. A missing entry raises no events at all.
            if (!RaiseChangeEvent(true, ProfileChangeType.RemoveEntry, section, entry, null))
                return;
            itemNode.ParentNode.RemoveChild(itemNode);
            RaiseChangeEvent(false, ProfileChangeType.RemoveEntry, section, entry, null);
        }

        public void RemoveSection(string section)
        {
            if (this.doc == null)
                return;
            XmlElement rootElement = this.doc.DocumentElement;
            if (rootElement == null)
                return;
            XmlNode itemNode = rootElement.SelectSingleNode(GetSectionsPath(section));
            if (itemNode == null)
                return;
            // Removing a section drops all of its entries with a single pair of events.
            if (!RaiseChangeEvent(true, ProfileChangeType.RemoveSection, section, null, null))
                return;
            rootElement.RemoveChild(itemNode);
            RaiseChangeEvent(false, ProfileChangeType.RemoveSection, section, null, null);
        }

        /// <summary>
        /// Returns true if the entry in the specified section is in the XML file.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        public bool HasEntry(string section, string entry)
        {
            // Returns false when the section itself is missing.
            string[] entries = GetEntryNames(section);
            if (entries == null)
                return false;
            return Array.IndexOf(entries, entry) >= 0;
        }

        /// <summary>
        /// Returns true if the section is in the XML file.
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public bool HasSection(string section)
        {
            string[] sections = GetSectionNames();
            if (sections == null)
                return false;
            return Array.IndexOf(sections, section) >= 0;
        }

        public string[] GetEntryNames(string section)
        {
            if (!this.HasSection(section))
                return null;
            XmlElement rootElement = this.doc.DocumentElement;
            // Only entry elements that have a name attribute are listed, in document order. A name
            // stored twice appears twice in the result.
            XmlNodeList entryNodes = rootElement.SelectNodes(GetSectionsPath(section)+"/entry[@name]");
            if (entryNodes == null)
                return null;
            string[] names = new string[entryNodes.Count];
            int index = 0;
            foreach (XmlNode entry in entryNodes)
                names[index++] = entry.Attributes["name"].Value;
            return names;
        }

        public string[] GetSectionNames()
        {
            // Returns null, not an empty array, when no document or root exists. A root without
            // sections gives an empty array.
            if (this.doc == null)
                return null;
            XmlElement rootElement = this.doc.DocumentElement;
            if (rootElement == null)
                return null;
            XmlNodeList sectionNodes = rootElement.SelectNodes("section[@name]");
            if (sectionNodes == null)
                return null;
            string[] names = new string[sectionNodes.Count];
            int index = 0;
            foreach (XmlNode section in sectionNodes)
                names[index++] = section.Attributes["name"].Value;
            return names;
        }

        /// <summary>
        /// Keeps a most-recent-first list with no duplicates and at most maxElems items; a maxElems
        /// of zero or less means no limit. For example, with ["b","a","c"], adding "a" with
        /// maxElems 2 gives ["a","b","a","c"], then ["a","b","c"], then ["a","b"]. An existing
        /// scalar entry becomes the list's first item.
        /// </summary>
        public bool AddValue(string section, string entry, object value, int maxElems)
        {
            List<string> lst = GetValue(section, entry, new List<string>());

            lst.Insert(0, (string)Convert.ChangeType(value, typeof(string)));
            // The bound is checked again on every pass, because removals shrink the list.
            for (int i = 0; i < lst.Count - 1; i++)
            {
                int j;
                while ((j = lst.IndexOf(lst[i], i + 1)) >= 0)
                    lst.RemoveAt(j);
            }
            if (maxElems > 0 && lst.Count > maxElems)
                lst.RemoveRange(maxElems, lst.Count - maxElems);
            return SetValue(section, entry, lst);
        }

        public bool SetValue(string section, string entry, object value)
        {
            // SetValue and GetObject lock on this instance.
            lock (this)
            {
                // A null value removes the entry and returns true, even when the entry was absent
                // or the removal was vetoed.
                if (value == null)
                {
                    RemoveEntry(section, entry);
                    return true;
                }

                // Changing is raised before any document exists, so a vetoed first write leaves
                // doc null.
                if (!RaiseChangeEvent(true, ProfileChangeType.SetValue, section, entry, value))
                    return false;

                if (this.doc == null)
                {
                    this.doc = new XmlDocument();
                    // The declaration has to come before the root element is appended.
                    this.doc.AppendChild(this.doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
                }

                XmlElement rootElement = this.doc.DocumentElement;
                if (rootElement == null)
                {
                    rootElement = (XmlElement)this.doc.AppendChild(this.doc.CreateElement(this.rootName));
                }

                XmlNode parentNode = rootElement.SelectSingleNode(GetSectionsPath(section));
                if (parentNode == null)
                {
                    XmlElement tmp = this.doc.CreateElement("section");
                    XmlAttribute tmpAttr = this.doc.CreateAttribute("name");
                    tmpAttr.Value = section;
                    tmp.Attributes.Append(tmpAttr);
                    parentNode = rootElement.AppendChild(tmp);
                }

                XmlNode node = parentNode.SelectSingleNode(GetEntryPath(entry));
                if (node == null)
                {
                    XmlElement tmp = this.doc.CreateElement("entry");
                    XmlAttribute tmpAttr = this.doc.CreateAttribute("name");
                    tmpAttr.Value = entry;
                    tmp.Attributes.Append(tmpAttr);
                    node = parentNode.AppendChild(tmp);
                }

                // Lists are stored as listentry children under an entry marked type="List".
                if (value is List<string> || value is List<double>)
                {
                    // RemoveAll also drops the attributes, so the name is added back; without it
                    // the entry could no longer be found.
                    node.RemoveAll();
                    XmlAttribute tmpAttrName = this.doc.CreateAttribute("name");
                    tmpAttrName.Value = entry;
                    node.Attributes.Append(tmpAttrName);

                    XmlAttribute tmpAttrType = this.doc.CreateAttribute("type");
                    tmpAttrType.Value = "List";
                    node.Attributes.Append(tmpAttrType);

                    // IEnumerable has one method, so TargetMethods[0] is the list's GetEnumerator
                    // implementation.
                    InterfaceMapping imap = value.GetType().GetInterfaceMap(typeof(System.Collections.IEnumerable));
                    IEnumerator iter = (IEnumerator)imap.TargetMethods[0].Invoke(value, new object[0]);
                    while (iter.MoveNext())
                    {
                        XmlElement tmp = this.doc.CreateElement("listentry");
                        // The invariant culture writes doubles with '.', which matches the
                        // invariant parsing in GetValue.
                        tmp.InnerText = (string)Convert.ChangeType(iter.Current, typeof(string), CultureInfo.InvariantCulture);
                        node.AppendChild(tmp);
                    }
                }
                else
                {
                    ((XmlElement)node).RemoveAttribute("type");
                    node.InnerText = (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
                }

                RaiseChangeEvent(false, ProfileChangeType.SetValue, section, entry, value);
                return true;
            }
        }

        /// <summary>
        /// Get the List(string) of value(s) associated with this entry.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        private List<string> GetObject(string section, string entry)
        {
            // Returns null when the document, root, section or entry is missing; each of those
            // surfaces as an exception that is caught here. A scalar entry gives a list with one
            // item.
            lock (this)
            {
                List<string> res = new List<string>();
                try
                {
                    XmlElement rootElement = this.doc.DocumentElement;
                    XmlNode node = rootElement.SelectSingleNode(GetSectionsPath(section) + "/" + GetEntryPath(entry));
                    XmlAttribute attr = node.Attributes["type"];
                    // check whether this is a "list" type
                    if (attr != null && attr.Value == "List")
                    {
                        foreach (XmlElement listEntry in node.SelectNodes("listentry"))
                            res.Add(listEntry.InnerText);
                    }
                    else
                        res.Add(node.InnerText);
                    return res;
                }
                catch
                {
                    return null;
                }
            }
        }

        public object GetValueEnum(string section, string entry, Type enumType, object defVal)
        {
            List<string> list = GetObject(section, entry);
            if (list != null)
            {
                // Only a missing entry falls back to defVal. A stored name that Enum.Parse does
                // not recognise throws.
                return Enum.Parse(enumType, list[0]);
            }
            else
                return defVal;
        }

        /// <summary>
        /// For a list entry, this returns only the first item.
        /// </summary>
        public string GetValue(string section, string entry, string defVal)
        {
            List<string> list = GetObject(section, entry);
            if (list != null)
                return list[0];
            else
                return defVal;
        }

        public bool GetValue(string section, string entry, bool defVal)
        {
            List<string> l;
            bool r;
            // Text that is missing or not parsable gives defVal. bool.TryParse ignores case, so
            // "True", as written by SetValue, reads back.
            if ((l = GetObject(section, entry)) != null && bool.TryParse(l[0], out r))
                return r;
            else
                return defVal;
        }

        public int GetValue(string section, string entry, int defVal)
        {
            List<string> l;
            int r;
            // Parsing with the invariant culture matches the way SetValue writes numbers.
            if ((l = GetObject(section, entry)) != null && int.TryParse(l[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out r))
                return r;
            else
                return defVal;
        }

        public long GetValue(string section, string entry, long defVal)
        {
            List<string> l;
            long r;
            if ((l = GetObject(section, entry)) != null && long.TryParse(l[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out r))
                return r;
            else
                return defVal;
        }

        public float GetValue(string section, string entry, float defVal)
        {
            List<string> l;
            float r;
            if ((l = GetObject(section, entry)) != null && float.TryParse(l[0], NumberStyles.Float, CultureInfo.InvariantCulture, out r))
                return r;
            else
                return defVal;
        }

        public double GetValue(string section, string entry, double defVal)
        {
            List<string> l;
            double r;
            if ((l = GetObject(section, entry)) != null && double.TryParse(l[0], NumberStyles.Float, CultureInfo.InvariantCulture, out r))
                return r;
            else
                return defVal;
        }

        /// <summary>
        /// GetObject builds a new list on each call, so changing the returned list does not alter
        /// the document.
        /// </summary>
        public List<string> GetValue(string section, string entry, List<string> defVal)
        {
            List<string> list = GetObject(section, entry);
            if (list != null)
                return list;
            else
                return defVal;
        }

        /// <summary>
        /// Raising change events.
        /// </summary>
        protected bool RaiseChangeEvent(bool changing, ProfileChangeType changeType, string section, string entry, object value)
        {
            // Returns false only when a Changing handler cancels. The after-change path always
            // returns true.
            if (changing)
            {
                if (this.Changing == null)
                    return true;
                ProfileChangingArgs da = new ProfileChangingArgs(changeType, section, entry, value);
                OnChanging(da);
                return !da.Cancel;
            }
            else
            {
                if (this.Changed != null)
                    OnChanged(new ProfileChangedArgs(changeType, section, entry, value));
                return true;
            }
        }

        /// <summary>
        /// Raises the Changing event. This method is called when the profile that ProfileManager is managing is about to change.
        /// </summary>
        /// <param name="e">A ProfileChangingArgs that specifies information about the change to the profile.</param>
        protected virtual void OnChanging(ProfileChangingArgs e)
        {
            // Handlers run one at a time, and the first one that sets Cancel stops the rest from
            // being called.
            if (this.Changing == null)
                return;
            // throws the event notification to each client in the invocation list until there are no more
            // clients or until the event has been canceled
            foreach (ProfileChangingHandler d in Changing.GetInvocationList())
            {
                d(this, e);
                if (e.Cancel)
                    return;
            }
        }

        /// <summary>
        /// Raises the Changed event. This method is called when the profile that ProfileManager is managing has changed.
        /// </summary>
        /// <param name="e">A ProfileChangedArgs that specifies information about the change to the profile.</param>
        protected virtual void OnChanged(ProfileChangedArgs e)
        {
            if (this.Changed != null)
                this.Changed(this, e);
        }
        /// <summary>
        /// Occurs when a profile item is about to change. This event is synchronous with the code that changes the profile so that 
        /// you can cancel the change to the profile. Note that to fully cancel the change to the profile, 
        /// each ProfileManager that generated an event must have the Cancel property of ProfileChangingArgs
        /// set to true. See the ProfileChangingHandler delegate for more information.
        /// </summary>
        public event ProfileChangingHandler Changing;

        /// <summary>
        /// Occurs when a profile item has changed.
        /// </summary>
        public event ProfileChangedHandler Changed;
    }

    /// <summary>
    /// Defines the arguments that are passed to method handling a changed profile event.
    /// </summary>
    public class ProfileChangedArgs : EventArgs
    {
        private readonly ProfileChangeType m_changeType;
        private readonly string m_section;
        private readonly string m_entry;
        private readonly object m_value;

        /// <summary>
        /// Initializes an instance of ProfileChangedArgs.
        /// </summary>
        /// <param name="changeType">Type of change performed.</param>
        /// <param name="section">Section that has changed.</param>
        /// <param name="entry">Entry that has changed.</param>
        /// <param name="value">Value that has been set.</param>
        public ProfileChangedArgs(ProfileChangeType changeType, string section, string entry, object value)
        {
            m_changeType = changeType;
            m_section = section;
            m_entry = entry;
            m_value = value;
        }

        /// <summary>
        /// Gets the type of change.
        /// </summary>
        public ProfileChangeType ChangeType
        {
            get
            {
                return this.m_changeType;
            }
        }

        /// <summary>
        /// Gets the section that has changed.
        /// </summary>
        public string Section
        {
            get
            {
                return this.m_section;
            }
        }

        /// <summary>
        /// Gets the entry that has changed. If ChangeType is RemoveSection, this is null.
        /// </summary>
        public string Entry
        {
            get
            {
                return this.m_entry;
            }
        }

        /// <summary>
        /// Gets the value that has changed. If ChangeType is RemoveSection or RemoveEntry, this is null.
        /// </summary>
        public object Value
        {
            get
            {
                return this.m_value;
            }
        }
    }

    /// <summary>
    /// Defines the arguments that are passed to method handling a changing profile event.
    /// </summary>
    public class ProfileChangingArgs : ProfileChangedArgs
    {
        /// <summary>
        /// Defaults to false, so a change goes ahead unless a handler sets it.
        /// </summary>
        private bool m_cancel;

        /// <summary>
        /// Initializes an instance of ProfileChangingArgs.
        /// </summary>
        public ProfileChangingArgs(ProfileChangeType changeType, string section, string entry, object value)
            : base(changeType, section, entry, value)
        {
        }

        /// <summary>
        /// Gets or sets the value indicating whether the write process should be canceled.
        /// Setting the Cancel property to true on the ProfileChangingArgs instance passed to your 
        /// event handler cancels the write process and generates no more events. If you have used more 
        /// than one ProfileManager to write to the same profile, you must cancel each ProfileManager that 
        /// generates an event to fully cancel the write process. For example, if you have two 
        /// ProfileManagers watching the same file, both ProfileManagers will throw the 
        /// event and both must have the Cancel property set to true to cancel the writing of that item.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this.m_cancel;
            }

            set
            {
                this.m_cancel = value;
            }
        }
    }
}
