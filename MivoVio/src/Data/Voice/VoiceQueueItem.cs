/*
 * Holds one queued message together with a delay before and after it; the parameterless
 * constructor gives an empty message, no pre-delay and a post-delay of 1000.
 */
#region Using Statements
using System;
#endregion

namespace MivoVio.Data.Voice
{
    /*
     * Class to hold the queues for the reading of alerts and other
     * things.
     */
    public class VoiceQueueItem
    {
        #region Public Variables
        public string Message { get; set; }
        public int PostDelay { get; set; }
        public int PreDelay { get; set; }
        #endregion

        #region Constructors
        public VoiceQueueItem()
        {
            Message = String.Empty;
            PostDelay = 1000;
            PreDelay = 0;
        }

        /// <summary>
        /// Stores all three values as given, without checks, so a null message or a negative delay
        /// is kept unchanged.
        /// </summary>
        public VoiceQueueItem(
            String Message,
            Int32 PostDelay,
            Int32 PreDelay)
        {
            this.Message = Message;
            this.PostDelay = PostDelay;
            this.PreDelay = PreDelay;
        } 
        #endregion
    }
}
