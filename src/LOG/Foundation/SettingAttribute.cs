using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Allow a variable to be used in a ComponenConfig by TestSeqManager or to create a way to set a variable in LVRT through websockets 
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = true)]
    public class SettingAttribute : Attribute
    {
        private string Title_;
        private string Name_;
        private SETTINGTYPES Type_;
        private UNITS Unit_;
        private string Range_;
        private string Label_;
        private string Default_;
        private string Location_;
        private string Description_;
        private bool Writeable_;
        private PATHTYPES PathType_;

        #region Constructors and Destructors

        /// <summary>
        /// List items inside Range are separated by "$$". For Array, Boolean, Int, Long and Real,
        /// Range and Default are rewritten into a canonical form before being stored. Any other
        /// unit keeps both exactly as given.
        /// </summary>
        public SettingAttribute(String title,
            String name,
            SETTINGTYPES type,
            UNITS unit,
            String range,
            String label,
            String defaultValue,
            String location,
            String description,
            Boolean writeable,
            PATHTYPES pathType)
        {
            // Every string that the normalization below reads is checked for null first.
            if (title == null)
                LogMessages.ReportNullArgumentAndThrowException("title");
            if (name == null)
                LogMessages.ReportNullArgumentAndThrowException("name");
            if (range == null)
                LogMessages.ReportNullArgumentAndThrowException("range");
            if (label == null)
                LogMessages.ReportNullArgumentAndThrowException("label");
            if (defaultValue == null)
                LogMessages.ReportNullArgumentAndThrowException("defaultValue");
            if (location == null)
                LogMessages.ReportNullArgumentAndThrowException("location");
            if (description == null)
                LogMessages.ReportNullArgumentAndThrowException("description");

            switch (unit)
            {
                // Without any "$$" there is no list, so range and default both become empty.
                // Otherwise Contains is a substring test on the whole range, and a default not
                // found in it falls back to the text before the first "$$". Example: "A$$B$$C"
                // with "X" gives "A".
                case UNITS.Array:
                    if (!range.Contains("$$")) range = defaultValue = String.Empty;
                    else if (!range.Contains(defaultValue)) defaultValue = range.Substring(0, range.IndexOf("$$")); //-> Use first item in the list.
                    break;
                // Parsing ignores case and yields false on failure. Default therefore always ends
                // up "True" or "False", and Range is always "False$$True".
                case UNITS.Boolean:
                    Boolean _value;
                    Boolean.TryParse(defaultValue, out _value);
                    defaultValue = _value.ToString();
                    range = Boolean.FalseString + "$$" + Boolean.TrueString;
                    break;
                case UNITS.Int:
                    {
                        // Range is read as "min$$max$$step". Empty parts are dropped, so positions
                        // shift: "$$100" sets min, not max, to 100. Missing parts keep the Int32
                        // limits and a step of 1, while a min or max that fails to parse becomes 0,
                        // and a step that is 0 or fails to parse becomes 1.
                        // Example: "0$$100" is rewritten as "0$$100$$1".
                        String[] _parts = range.Split(new String[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                        Int32 _min = Int32.MinValue, _max = Int32.MaxValue, _step = 1;
                        for (int i = 0; i < _parts.Length; i++)
                        {
                            switch (i)
                            {
                                case 0: Int32.TryParse(_parts[i], out _min); break;
                                case 1: Int32.TryParse(_parts[i], out _max); break;
                                case 2: Int32.TryParse(_parts[i], out _step); break;
                            }
                        }
                        if (_step == 0) _step = 1;
                        range = _min.ToString() + "$$" + _max.ToString() + "$$" + _step.ToString();

                        // An unparseable default reads as 0 and is then clamped into [min, max].
                        // Example: range "0$$100" with default "150" gives 100. It is then moved
                        // toward 0 onto a multiple of the step: "0$$100$$5" with "99" gives 95.
                        Int32 _intValue = Int32.MinValue; Int32.TryParse(defaultValue, out _intValue);

                        if (_min > _intValue) _intValue = _min;
                        else if (_max < _intValue) _intValue = _max;

                        _intValue -= _intValue % _step;
                        defaultValue = _intValue.ToString();
                    }
                    break;
                case UNITS.Long:
                    {
                        // Same rules as Int, with Int64 limits.
                        String[] _parts = range.Split(new String[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                        Int64 _min = Int64.MinValue, _max = Int64.MaxValue, _step = 1;
                        for (int i = 0; i < _parts.Length; i++)
                        {
                            switch (i)
                            {
                                case 0: Int64.TryParse(_parts[i], out _min); break;
                                case 1: Int64.TryParse(_parts[i], out _max); break;
                                case 2: Int64.TryParse(_parts[i], out _step); break;
                            }
                        }
                        if (_step == 0) _step = 1;
                        range = _min.ToString() + "$$" + _max.ToString() + "$$" + _step.ToString();

                        Int64 _longValue = Int64.MinValue; Int64.TryParse(defaultValue, out _longValue);

                        if (_min > _longValue) _longValue = _min;
                        else if (_max < _longValue) _longValue = _max;

                        _longValue -= _longValue % _step;
                        defaultValue = _longValue.ToString();
                    }
                    break;
                case UNITS.Real:
                    {
                        // Only min and max are read, so a third part is dropped from the rewritten
                        // range. Both parsing and ToString follow the current culture.
                        String[] _parts = range.Split(new String[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                        Double _min = Double.MinValue, _max = Double.MaxValue;
                        for (int i = 0; i < _parts.Length; i++)
                        {
                            switch (i)
                            {
                                case 0: Double.TryParse(_parts[i], out _min); break;
                                case 1: Double.TryParse(_parts[i], out _max); break;
                            }
                        }
                        range = _min.ToString() + "$$" + _max.ToString();

                        // An unparseable default reads as 0 before clamping.
                        Double _realValue = Double.MinValue; Double.TryParse(defaultValue, out _realValue);

                        if (_min > _realValue) _realValue = _min;
                        else if (_max < _realValue) _realValue = _max;

                        defaultValue = _realValue.ToString();
                    }
                    break;
            }

            Title_ = title;
            Name_ = name;
            Type_ = type;
            Unit_ = unit;
            Range_ = range;
            Label_ = label;
            Default_ = defaultValue;
            Location_ = location;
            Description_ = description;
            Writeable_ = writeable;
            PathType_ = pathType;
        }

		/// <summary>
		/// Shortcut for the fixed "Accessible" usability setting: a three-item list that is always
		/// writable, with a relative path. The unit normalization of the other constructor is not
		/// applied; the check at the end does the same job for this list.
		/// </summary>
		public SettingAttribute(String title,
								String defaultValue,
								String location,
								String description)
		{
			if (title == null)
				LogMessages.ReportNullArgumentAndThrowException("title");
			if (defaultValue == null)
				LogMessages.ReportNullArgumentAndThrowException("defaultValue");
			if (location == null)
				LogMessages.ReportNullArgumentAndThrowException("location");
			if (description == null)
				LogMessages.ReportNullArgumentAndThrowException("description");

			Title_ = title;
			Name_ = "Accessible";
			Type_ = SETTINGTYPES.Usability;
			Unit_ = UNITS.Array;
			Range_ = "EveryOne$$AllExceptPRIRETIA$$NoBody";
			Label_ = "Usability";
			Default_ = defaultValue;
			Location_ = location;
			Description_ = description;
			Writeable_ = true;
			PathType_ = PATHTYPES.Relative;

			// This is a substring test. A default found nowhere in the list falls back to
			// "EveryOne".
			if (!Range_.Contains(defaultValue)) Default_ = "EveryOne"; //-> Use first item in the list.
		}

        #endregion Constructors and Destructors

        #region Fields

        /// <summary>
        /// This could be used to localized the string to display anywhere (ex: LVRT, Windows GUI)
        /// </summary>
        public String Title { get { return Title_; } }
        /// <summary>
        /// Logical Name of the variable
        /// </summary>
        public String Name { get { return Name_; } }
        /// <summary>
        /// Used to group variables in LVRT. Ex: All variable type "Test" should be display in "Test" table.
        /// </summary>
        public SETTINGTYPES Type { get { return Type_; } }
        /// <summary>
        /// Used to know which type of Control to use to represent the variable. When string, the range will contains a comma separated sting that will be converted to an array.
        /// </summary>
        public UNITS Unit { get { return Unit_; } }
        /// <summary>
        /// Used to tell which value is acceptable or the range of value and the incrementation value.
        /// </summary>
        public String Range { get { return Range_; } }
        /// <summary>
        /// A label (a tag) that can be used to put in groupbox in LVRT (exmaple: variables for the frequency).
        /// </summary>
        public String Label { get { return Label_; } }
        /// <summary>
        /// The default value that will be in the variable.
        /// </summary>
        public String Default { get { return Default_; } }
        /// <summary>
        /// Location of the file that need the variable.
        /// \ConfigVariables.xml: in the SystemConfig folder
        /// \MyConfigFile.xml: in the configFile folder
        /// Multiple files can be defined with PATHTYPES.Release.
        /// </summary>
        public String Location { get { return Location_; } } // \ConfigVariables.xml : in the SystemConfig folder ~ \MyConfigFile.xml : in the configFile folder ~ Multiple files can be define with ALLFOLDERS
        /// <summary>
        /// The description of the variable when hovering in LVRT.
        /// </summary>
        public String Description { get { return Description_; } }
        /// <summary>
        /// Can the variable be modified by the LVRT ?
        /// </summary>
        public Boolean Writeable { get { return Writeable_; } }
        /// <summary>
        /// Tell if the file location are custom full path, relative to the release folder or Predefined.
        /// </summary>
        public PATHTYPES PathType { get { return PathType_; } }

        #endregion
    }
}
