/*
 * A mutable pair of string key and value, which defaults to empty strings rather than null.
 */
using System.Windows.Forms;
using MivoVio.DataHandlers;
namespace MivoVio.Data.Providers
{
    public class ProviderField
    {
        public string Key { get; set; }
        public string Val { get; set; }
        public ProviderField()
        {
            Key = string.Empty;
            Val = string.Empty;
        }
        /// <summary>
        /// Stores the arguments as given, null included.
        /// </summary>
        public ProviderField(string Key, string Val)
        {
            this.Key = Key;
            this.Val = Val;
        }
    }
}
