using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
	/// <summary>
	/// Sim Units
	/// </summary>
	[CLSCompliant(true)]
	public enum UNITS
	{
		/// <summary>
		/// Members take their numbers from declaration order, so reordering changes any stored
		/// values.
		/// </summary>
		Boolean,
		Int,
		Long,
		Real,
		Array,
		String,
		Specialized,
	};

}
