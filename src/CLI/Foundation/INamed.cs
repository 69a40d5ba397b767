using System;

namespace PRIRETIA.ACE.CLI.Foundation
{
	/// <summary>
	/// This gives an object a persistent identity and a name of its own, kept separately.
	/// </summary>
	[CLSCompliant(true)]
	public interface INamed
	{
		/// <summary>
		/// base this object on ?persistence layer
		/// </summary>
		string PersistentID { get; }
		/// <summary>
		/// The name of this object.
		/// </summary>
		string InstanceName { get; }	
	}
}
