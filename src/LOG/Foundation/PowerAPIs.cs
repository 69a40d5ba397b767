namespace PRIRETIA.ACE.LOG.Foundation
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The set of external and internal static methods to power.dll.
    /// </summary>
    public abstract class PowerAPIs
    {
		/// <summary>
		/// Creates a new power scheme by duplicating an existing scheme.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerDuplicateScheme")]
		public static extern long PowerDuplicateScheme(IntPtr UserRootPowerKey,
			ref Guid SourceSchemeGuid, ref IntPtr DestinationSchemeGuid);

        /// <summary>
        /// The AC power line status.
        /// </summary>
        public enum ACLineStatus : byte
        {
            /// <summary>
            /// The values match the ACLineStatus byte of SYSTEM_POWER_STATUS, which is why the enum
            /// is byte-sized and can be read straight from that field. 255 means the line status
            /// could not be determined.
            /// </summary>
            Battery = 0,
            AC = 1,
            Unknown = 255
        }

        /// <summary>
        /// These are wParam values of the WM_POWERBROADCAST window message.
        /// </summary>
        public enum DPPEEventType
        {
            /// <summary>
            /// Sent only to windows registered with RegisterPowerSettingNotification. lParam then
            /// points to a POWERBROADCAST_SETTING that names the changed setting and carries its
            /// new data.
            /// </summary>
            PBT_POWERSETTINGCHANGE = 0x8013,
            /// <summary>
            /// Sent when the power status changes, such as a switch between AC and battery. The
            /// message carries no new state, so GetSystemPowerStatus must be called to read it.
            /// </summary>
            PBT_APMPOWERSTATUSCHANGE = 10
        }
    
		/// <summary>
		/// Indicates whether the current user has write permission for the specified scheme.
		/// </summary>
		/// <returns>
		/// True if the user has write access to the scheme, and false otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "CanUserWritePwrScheme")]
		public static extern bool CanUserWritePwrScheme();

		/// <summary>
		/// Receives the currently active power scheme
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS (0) if successful.
		/// Returns a nonzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerGetActiveScheme")]
		public static extern int PowerGetActiveScheme(IntPtr UserRootPowerKey, ref IntPtr ActivePolicyGuid);

		/// <summary>
		/// Sets the active power scheme.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS (0) if successful.
		/// Returns a nonzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerSetActiveScheme")]
		public static extern int PowerSetActiveScheme(IntPtr UserRootPowerKey, ref Guid ActivePolicyGuid);

		/// <summary>
		/// Deletes a power scheme.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS (0) if successful.
		/// Returns a nconzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerDeleteScheme")]
		public static extern int PowerDeleteScheme(IntPtr UserRootPowerKey, ref Guid ActivePolicyGuid);

		/// <summary>
		/// Reads a friendly name for a power setting.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS if the call was successful, and the buffer has been filled with the requested data.
		/// Returns ERROR_MORE_DATA if the buffer (lpBuffer) is too small. In this case the required buffer size is returned in lpBufferSize.
		/// Returns ERROR_INVALID_PARAMETER if lpBufferSize or lpSchemeGuid is NULL.
		/// Returns ERROR_NOACCESS if access to lpBufferSize is denied.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadFriendlyName")]
		public static extern int PowerReadFriendlyName(
			IntPtr RootSystemPowerKey,
			ref Guid SchemePersonalityGuid,
			IntPtr SubGroupOfPowerSettingsGuid,
			IntPtr PowerSettingGuid,
			IntPtr Buffer,
			ref long BufferSize);

		/// <summary>
		/// This overload takes the subgroup and setting GUIDs by reference, to name one specific
		/// setting. The IntPtr overload lets both be IntPtr.Zero, which reads the friendly name of
		/// the scheme itself. Passing IntPtr.Zero as Buffer returns the required size in
		/// BufferSize, so callers query the size, allocate that many bytes, then call again. The
		/// name comes back as a null-terminated UTF-16 string, and the size is counted in bytes.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadFriendlyName")]
		public static extern int PowerReadFriendlyName(
			IntPtr RootSystemPowerKey,
			ref Guid SchemePersonalityGuid,
			ref Guid SubGroupOfPowerSettingsGuid,
			ref Guid PowerSettingGuid,
			IntPtr Buffer,
			ref long BufferSize);


		/// <summary>
		/// Sets the friendly name and description for a power setting.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS if successful.
		/// Returns a nonzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerWriteFriendlyName")]
		public static extern int PowerWriteFriendlyName(
			IntPtr RootSystemPowerKey,
			ref Guid SchemePersonalityGuid,
			IntPtr SubGroupOfPowerSettingsGuid,
			IntPtr PowerSettingGuid,
			IntPtr Buffer,
			long BufferSize);

		/// <summary>
		/// Enumerates subgroups and power settings.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS if the call was successful, and the buffer has been filled with the requested data.
		/// Returns ERROR_MORE_DATA if the buffer (lpBuffer) is too small. In this case the required buffer size is returned in lpBufferSize.
		/// Returns ERROR_INVALID_PARAMETER if lpBufferSize or lpSchemeGuid is NULL.
		/// Returns ERROR_NO_MORE_ITEMS if a previous call provides all of the remaining requested data.
		/// Returns ERROR_NOACCESS if access to lpBufferSize is denied.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerEnumerate")]
		public static extern int PowerEnumerate(IntPtr RootSystemPowerKey, IntPtr SchemePersonalityGuid,
			IntPtr SubGroupOfPowerSettingsGuid, POWER_DATA_ACCESSOR AccessFlags, long Index, IntPtr Buffer,
			ref long BufferSize);

		/// <summary>
		/// This overload takes scheme and subgroup by reference, to list the settings inside one
		/// subgroup. The IntPtr overload lets IntPtr.Zero be passed instead, for listing schemes or
		/// subgroups. Each call writes one 16-byte GUID to Buffer for the given Index. Callers step
		/// Index up from 0 and stop at ERROR_NO_MORE_ITEMS (259).
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerEnumerate")]
		public static extern int PowerEnumerate(IntPtr RootSystemPowerKey, ref Guid SchemePersonalityGuid,
			ref Guid SubGroupOfPowerSettingsGuid, POWER_DATA_ACCESSOR AccessFlags, long Index, IntPtr Buffer,
			ref long BufferSize);


		/// <summary>
		/// Returns an array of attributes for a power setting. These attributes specify whether the setting is visible and whether it can be modified.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadSettingAttributes")]
		public static extern int PowerReadSettingAttributes(ref Guid SubGroupGuid, ref Guid PowerSettingGuid);

		/// <summary>
		/// Checks access for a power setting or subgroup of power settings.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS (0) if successful.
		/// Returns a nonzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerSettingAccessCheck")]
		public static extern int PowerSettingAccessCheck(POWER_DATA_ACCESSOR AccessFlags, ref Guid SubGroupOfPowerSettingsGuid);

		/// <summary>
		/// Receives both the current and default indexes that are associated with the power settings for the specified subgroup.
		/// </summary>
		/// <returns>
		/// Returns ERROR_SUCCESS (0) if successful.
		/// Returns a nonzero value otherwise.
		/// </returns>
		[DllImport("powrprof.dll", EntryPoint = "ReadCurrentAndDefaultPowerSettings")]
		public static extern int ReadCurrentAndDefaultPowerSettings(IntPtr RootSystemPowerKey, ref Guid SchemePersonalityGuid,
			ref Guid SubGroupOfPowerSettingsGuid, POWER_DATA_ACCESSOR AccessFlags, long Index, IntPtr Buffer, ref long BufferSize);

		/// <summary>
		/// Allows calling applications to send control codes directly to the power management drivers.
		/// </summary>
		/// <returns>If the function succeeds, the return value is STATUS_SUCCESS.</returns>
		[DllImport("powrprof.dll", EntryPoint = "CallNtPowerInformation")]
		public static extern int CallNtPowerInformation(POWER_INFORMATION_LEVEL InformationLevel,
			IntPtr InputBuffer, int InBufferSize, IntPtr OutputBuffer, int OutBufferSize
			);

		/// <summary>
		/// Determines the system role for power management.
		/// </summary>
		/// <returns>The function will always return one of the defined enumeration constants</returns>
		[DllImport("powrprof.dll", EntryPoint = "PowerDeterminePlatformRole")]
		public static extern POWER_PLATFORM_ROLE PowerDeterminePlatformRole();

		/// <summary>
		/// Retrieves the maximum value for a power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadValueMax")]
		public static extern int PowerReadValueMax(IntPtr RootPowerKey,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid,
					ref int ValueMaximum);

		/// <summary>
		/// Retrieves the minimum value for a power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadValueMin")]
		public static extern int PowerReadValueMin(IntPtr RootPowerKey,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid,
					ref int ValueMinimum);

		/// <summary>
		/// Retrieves the value incrementation for a power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadValueIncrement")]
		public static extern int PowerReadValueIncrement(IntPtr RootPowerKey,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref int ValueIncrement);

		/// <summary>
		/// Writes an alternating current (AC) value to the power scheme.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerWriteACValueIndex")]
		public static extern int PowerWriteACValueIndex(IntPtr RootPowerKey, ref Guid SchemeGuid,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, int AcValueIndex);

		/// <summary>
		/// Writes a direct current (DC) value to the power scheme.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerWriteDCValueIndex")]
		public static extern int PowerWriteDCValueIndex(IntPtr RootPowerKey, ref Guid SchemeGuid,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, int DcValueIndex);

		/// <summary>
		/// Retrieves the possible values for a power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadPossibleValue")]
		public static extern int PowerReadPossibleValue(IntPtr RootPowerKey,
					ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid,
					ref long Type, long PossibleSettingIndex, IntPtr Buffer, ref long BufferSize);


		/// <summary>
		/// Receives the currently assigned alternating current (AC) power setting value that is associated with the specified power scheme and power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadACValueIndex")]
		public static extern int PowerReadACValueIndex(IntPtr RootPowerKey,
					ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref int AcValueIndex);

		/// <summary>
		/// Receives the default alternating current (AC) value that is associated with the specified power scheme and power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadACDefaultIndex")]
		public static extern int PowerReadACDefaultIndex(IntPtr RootPowerKey,
					ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref int AcDefaultIndex);

		/// <summary>
		/// Receives the currently assigned direct current (DC) value that is associated with the specified power scheme and power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadDCValueIndex")]
		public static extern int PowerReadDCValueIndex(IntPtr RootPowerKey,
					ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref int DcValueIndex);

		/// <summary>
		/// Receives the default direct current (DC) value that is associated with the specified power scheme and power setting.
		/// </summary>
		[DllImport("powrprof.dll", EntryPoint = "PowerReadDCDefaultIndex")]
		public static extern int PowerReadDCDefaultIndex(IntPtr RootPowerKey,
					ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref int DcDefaultIndex);

    }
}
