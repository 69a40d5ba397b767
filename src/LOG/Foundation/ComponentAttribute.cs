using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Allow a component (test, process or device) to be manageable by the TestSeqManager or the RemoteManager (LVRT) [note this will be opened is ManagedApp is present]
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    public class ComponentAttribute : Attribute
    {
        private Boolean Hotkeyable_;
        private string HotkeyLocation_;
        private Int32 NumberOfCCC_;
        private String Location_;
        private String Name_;
        private Boolean AutoStart_;

        #region Constructors and Destructors

        /// <summary>
        /// Only one instance per assembly, because AllowMultiple is false. Flags and count are
        /// stored as given, and no relation between them is enforced.
        /// </summary>
        public ComponentAttribute(Boolean hotkeyable,
                                  String hotkeyLocation,
                                  Int32 numberofCCC,
                                  String location,
                                  String name,
                                  Boolean autoStart)
        {
            // All three strings are checked. hotkeyLocation must therefore be supplied even for a
            // component that is not hotkeyable.
            if (hotkeyLocation == null) LogMessages.ReportNullArgumentAndThrowException("hotkeyLocation");
            if (location == null) LogMessages.ReportNullArgumentAndThrowException("location");
            if (name == null) LogMessages.ReportNullArgumentAndThrowException("name");

            Hotkeyable_ = hotkeyable;
            HotkeyLocation_ = hotkeyLocation;
            // Stored without a range check. The property notes reserve 0 for a Test.
            NumberOfCCC_ = numberofCCC;
            Location_ = location;
            Name_ = name;
            AutoStart_ = autoStart;
        }

        #endregion

        #region Fields

        /// <summary>
        /// TRUE if the hotkeys can be enabled for the ManagedApp.
        /// </summary>
        public Boolean Hotkeyable { get { return Hotkeyable_; } }
        /// <summary>
        /// Only relevant when HOTKEYABLE is true.
        /// </summary>
		public string HotkeyLocation { get { return HotkeyLocation_; } } //-> Only usefull when HOTKEYABLE is true: if toggle is at the left side, or right (to fit on the Emulator).
        /// <summary>
        /// Number of Communications and Control elements that connect to this device (TCP, Serial, ENET...). Use 0 for a Test.
        /// </summary>
        public Int32 NumberOfCCC { get { return NumberOfCCC_; } }
        /// <summary>
        /// Where is the component located within a group (or TestSeq List)? [LEFT/RIGHT/TOP/BOTTOM/CENTER]. A location can be shared by more than one component.
        /// </summary>
		public String Location { get { return Location_; } }
        /// <summary>
        /// Used to add a name to the component within its Location.
        /// </summary>
		public String Name { get { return Name_; } }
        /// <summary>
        /// Will the toggle switch be enable after the LVRT opens (will be started when LVRT start) ***Only use by the ManagedApp***
        /// </summary>
        public Boolean AutoStart { get { return AutoStart_; } }

        #endregion
    }
}
