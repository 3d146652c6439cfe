// Stand-in for System.Speech.Synthesis.SpeechSynthesizer, which Mono does not have: only the
// members MivoVio calls, speaking through Debian's espeak-ng (found on PATH).
using System.Diagnostics;

namespace System.Speech.Synthesis
{
    public sealed class SpeechSynthesizer : IDisposable
    {
        /// <summary>
        /// Speaks the text and returns once it has been spoken. The text goes to espeak-ng on its
        /// standard input, so it needs no quoting.
        /// </summary>
        public void Speak(string textToSpeak)
        {
            ProcessStartInfo info = new ProcessStartInfo("espeak-ng");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            using (Process espeak = Process.Start(info))
            {
                espeak.StandardInput.Write(textToSpeak);
                espeak.StandardInput.Close();
                espeak.WaitForExit();
            }
        }

        public void Dispose()
        {
        }
    }
}
