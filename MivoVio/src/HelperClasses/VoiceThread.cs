/*
 * Speaks queued text aloud through System.Speech, one item at a time, on a background thread.
 * Callers enqueue text with optional delays before and after it. The first enqueue while nothing
 * is processing starts a worker thread, which drains the queue and speaks each message after
 * converting it with VoiceDictionaryHandler.PhonicConvert. VoiceLocker guards the queue and the
 * IsQueueProcessing flag, so at most one worker is started per idle period.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MivoVio.Data.Voice;
using System.Speech.Synthesis;
using MivoVio.DataHandlers;

namespace MivoVio.HelperClasses
{
    public class VoiceThread
    {
        #region Properties

        /// <summary>
        /// Shared between callers and the worker thread; access it only while holding VoiceLocker.
        /// </summary>
        public static Queue<VoiceQueueItem> VoiceQueue = new Queue<VoiceQueueItem>();
        public static object VoiceLocker = new Object();//keep thread-safe
        /// <summary>
        /// True from the moment a worker is started until it finds the queue empty under the lock;
        /// it prevents a second concurrent worker.
        /// </summary>
        private static bool IsQueueProcessing = false;

        #endregion
        #region Functions

        /// <summary>
        /// Uses a 1000 ms pause after speaking and none before.
        /// </summary>
        public static void AddToQueue(string text)
        {
            lock (VoiceLocker)
            {
                VoiceQueue.Enqueue(new VoiceQueueItem(text, 1000, 0));
                // Checking and setting the flag inside the same lock means two callers racing here
                // cannot both start a worker.
                if (!IsQueueProcessing)
                {
                    StartVoiceQueue();
                    IsQueueProcessing = true;
                }
            }
        }
        public static void AddToQueue(string text, int postDelay, int preDelay)
        {
            lock (VoiceLocker)
            {
                VoiceQueue.Enqueue(new VoiceQueueItem(text, postDelay, preDelay));
                if (!IsQueueProcessing)
                {
                    StartVoiceQueue();
                    IsQueueProcessing = true;
                }
            }
        }
        /// <summary>
        /// Drops only items not yet dequeued; a message already being spoken plays to the end.
        /// </summary>
        public static void ClearQueue()
        {
            lock (VoiceLocker)
            {
                VoiceQueue.Clear();
            }
        }
        public static bool IsQueueProcessing_Safe()
        {
            bool output = false;
            lock (VoiceLocker)
            {
                output = IsQueueProcessing;
            }
            return output;
        }
        /// <summary>
        /// IsBackground lets the process exit without waiting for speech to finish.
        /// </summary>
        private static void StartVoiceQueue()
        {
            Thread voiceQueue = new Thread(new ThreadStart(CycleVoiceQueue));
            voiceQueue.IsBackground = true;
            voiceQueue.Name = "VoiceQueueCycleThroughAndPlay";
            voiceQueue.Start();
        }
        private static void CycleVoiceQueue()
        {
            while (VoiceQueue.Count > 0)
            {
                string message = string.Empty;

                try
                {
                    int postDelay = 0, preDelay = 0;
                    VoiceQueueItem item = new VoiceQueueItem();

                    // Values are copied out under the lock so the slow sleep and speech steps run
                    // without holding it, letting callers keep enqueuing.
                    lock (VoiceLocker)
                    {
                        item = VoiceQueue.Dequeue();
                        message = item.Message;
                        postDelay = item.PostDelay;
                        preDelay = item.PreDelay;
                    }

                    if (preDelay > 0)
                        Thread.Sleep(preDelay);

                    // Initialize a new instance of the SpeechSynthesizer.
                    using (SpeechSynthesizer synth = new SpeechSynthesizer())
                    {
                        synth.Speak(VoiceDictionaryHandler.PhonicConvert(message));
                    }

                    if (postDelay > 0)
                        Thread.Sleep(postDelay);
                }
                catch (Exception ex)
                {
                    string friendlyMessage = "Error occurred in the voice queue while reading \"" + message + "\" into a voice message";
                    // A failure on one item is logged and the loop moves on to the next, so one
                    // bad message does not stop the queue.
                    TrackingHelper.TrackError(TrackingHelper.RecordType.Both, "Error Occurred",
                        friendlyMessage,
                        friendlyMessage,
                        ex);
                }
            }

            // An item queued after the loop exits but before this flag clears found the flag set,
            // so a new thread is started for it here.
            lock (VoiceLocker)
            {
                IsQueueProcessing = false;
                if (VoiceQueue.Count > 0)
                {
                    StartVoiceQueue();
                    IsQueueProcessing = true;
                }
            }
        }

        #endregion
    }
}
