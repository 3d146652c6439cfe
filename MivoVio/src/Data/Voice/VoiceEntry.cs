/*
 * Holds one replacement rule: a Key, a Val, and an EntryType of ReplaceText or ReplaceRegex. The
 * parameterless constructor gives a ReplaceText rule with empty strings, and the other constructor
 * sets all three.
 */
using System; 

namespace MivoVio.Data.Voice
{
    public class VoiceEntry
    {
        public enum VoiceEntryType
        {
            ReplaceText,
            ReplaceRegex
        }
        public VoiceEntryType EntryType;
        public string Key
        { get; set; }
        public string Val
        { get; set; }
        public VoiceEntry()
        {
            EntryType = VoiceEntryType.ReplaceText;
            Key = String.Empty;
            Val = String.Empty;
        }
        public VoiceEntry(VoiceEntryType EntryType, string Key, string Val)
        {
            this.EntryType = EntryType;
            this.Key = Key;
            this.Val = Val;
        }
    }
}
