using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Generations base class to provide access to version information.
    /// </summary>
    /// <remarks>
    /// The main purpose of this class is to give access to the version of lower level code.
    /// For a given version member, if it's able to report on lower level code version
    /// correctly then it was introduced after the least generation.  Anything before that it
    /// can do is reporting that same version.  Version numbers only increase.  
    /// Greater version does not necessarily mean it's a superset.  Any use by higher layers
    /// should assume defaults prior to the version of that member introduction so that the
    /// code will always work.
    /// </remarks>
    public abstract class Generations
    {
        #region Static Methods
        /// <summary>
        /// Version number of the class.
        /// </summary>
        /// <value>Can only be one value which is an integer 3...</value>
        static public int Version { get { return 3; } }
        /// <summary>
        /// Set & Get the type of product type that we are dealing with. ie is it major, minor, unknown...
        /// </summary>
        static public AppProductType ProductType { get { return ProductType_; } set { ProductType_ = value; } }
        /// <summary>
        /// Set & Get the .NET framework version that we are dealing with.
        /// </summary>
        static public NETVersionType NETVersion { get { return NETVersion_; } set { NETVersion_ = value; } }
        #endregion

        #region Private Static Member Fields
        /// <summary>
        /// Defaults to Other until a caller assigns ProductType, so readers before any assignment
        /// see this value.
        /// </summary>
        private static AppProductType ProductType_ = AppProductType.Other;
        /// <summary>
        /// Defaults to NET3 until a caller assigns NETVersion; higher layers should treat this as
        /// the baseline when nothing has been set.
        /// </summary>
        private static NETVersionType NETVersion_ = NETVersionType.NET3;
        #endregion
    }
}
