using SQLite;

namespace ZALSAZO.MeldeBex.PwaTools.Models
{
    /// <summary>
    /// One record that the web app keeps in the local store.
    /// </summary>
    public class GenericModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string identifier { get; set; }
        public string dataType { get; set; }
        public string data { get; set; }
        public long size { get; set; }
        public string dateTime { get; set; }
    }
}
