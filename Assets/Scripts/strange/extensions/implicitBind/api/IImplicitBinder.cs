namespace strange.extensions.implicitBind.api
{
    /// Defines a class that is responsible for finding and binding classes mapped
	/// by attributes.
    public interface IImplicitBinder
    {
        /// <summary>
        /// Namespaces are plain strings, so the compiler cannot check them.
        /// </summary>
        void ScanForAnnotatedClasses(string[] usingNamespaces);
    }
}
