namespace Common.Modals
{
    /// <summary>
    /// Paths and keys for the script host. Every property is a string that stays null until assigned,
    /// and nothing here checks that a path exists or that a key is present.
    /// </summary>
    public class NodeConfig
    {
        /// <summary>
        /// Gets or sets the library path.
        /// </summary>
        /// <value>
        /// The library path.
        /// </value>
        public string LibraryPath { get; set; }
        /// <summary>
        /// Gets or sets the default lib key.
        /// </summary>
        /// <value>
        /// The default lib key.
        /// </value>
        public string DefaultLibKey { get; set; }

        /// <summary>
        /// Gets or sets the default index file name.
        /// </summary>
        /// <value>
        /// The default index file name.
        /// </value>
        public string DefaultIndexFileName { get; set; }

        /// <summary>
        /// Gets or sets the application claims json path.
        /// </summary>
        /// <value>
        /// The application claims json path.
        /// </value>
        public string AppClaimsJsonPath { get; set; }

        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>
        /// The database path.
        /// </value>
        public string DatabasePath { get; set; }

        /// <summary>
        /// Gets or sets the application configuration path.
        /// </summary>
        /// <value>
        /// The application configuration path.
        /// </value>
        public string ConfigFilePath { get; set; }

        /// <summary>
        /// Gets or sets the RSA configuration path.
        /// </summary>
        /// <value>
        /// The RSA configuration path.
        /// </value>
        public string RsaConfigPath { get; set; }

        /// <summary>
        /// Gets or sets the global admin role.
        /// </summary>
        /// <value>
        /// The global admin role.
        /// </value>
        public string GlobalAdminRole { get; set; }

        /// <summary>
        /// Gets or sets the authentication key.
        /// </summary>
        /// <value>
        /// The authentication key.
        /// </value>
        public string AuthKey { get; set; }

        /// <summary>
        /// Whether a full script path lies inside the folder that <see cref="LibraryPath"/> starts with
        /// (the part before its first placeholder).
        /// </summary>
        public bool IsInsideLibraryFolder(string fullPath)
        {
            int placeholder = LibraryPath.IndexOf('{');
            string prefix = placeholder >= 0 ? LibraryPath.Substring(0, placeholder) : LibraryPath;
            string root = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(prefix + "x"));
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), System.StringComparison.Ordinal))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(root, System.StringComparison.Ordinal);
        }
    }
}
