/*
 * Holds one external provider's settings. A new instance gets a fresh GUID in "N" format (32 hex
 * digits, no hyphens), empty name and URL, an empty field list, and starts disabled.
 */
using System;
using System.Collections.Generic;

namespace MivoVio.Data.Providers
{
    public class Provider
    {
        public string ProviderGUID { get; set; }
        public string ProviderName { get; set; }
        public string ProviderURL { get; set; }
        public List<ProviderField> ProviderFields { get; set; }
        public bool Enabled { get; set; }

        public Provider()
        {
            ProviderGUID = Guid.NewGuid().ToString("N");
            ProviderName = string.Empty;
            ProviderURL = string.Empty;
            ProviderFields = new List<ProviderField>();
            Enabled = false;
        }
    }
}
