namespace ZALSAZO.MeldeBex.PwaTools.LocalStore
{
    public static class DbMonitor
    {
        /// <summary>
        /// When the table's schema last changed; a database file created before it is made anew.
        /// </summary>
        public static readonly DateTime SchemaUpdated = new DateTime(2024, 1, 1);
    }
}
