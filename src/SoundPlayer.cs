using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace Time_Pilot
{
    /// <summary>
    /// Wraps the XACT audio objects. Initialize must run before Play, Update or Shutdown,
    /// because the fields stay null until then.
    /// </summary>
    public static class SoundPlayer
    {
        //The engine for playing the sounds.
        private static AudioEngine engine;
        // The waveforms for the game.
        private static WaveBank wavebank;
        // The different soundtypes used in the game.
        private static SoundBank soundbank;

        /// <summary>
        /// Plays the sound with the given name.
        /// </summary>
        /// <param name="name">Name of the soundelement in
        /// the soundbank</param>
        public static void Play(string name)
        {
            soundbank.PlayCue(name);
        }
        public static void Stop(Cue cue)
        {
            // AsAuthored lets the cue end as designed in XACT, for example with its fade-out,
            // instead of cutting it off at once.
            cue.Stop(AudioStopOptions.AsAuthored);
        }

        /// <summary>
        /// Load the soundbank and the wavebank, and
        /// creates the audioengine.
        /// </summary>
        public static void Initialize()
        {
            engine = new AudioEngine(
                @"Content\Sounds\tpbeta2.xgs");
            wavebank = new WaveBank(
                engine, @"Content\Sounds\Wave Bank.xwb");
            soundbank = new SoundBank(
                engine, @"Content\Sounds\Sound Bank.xsb");
        }

        public static void Update()
        {
            // Lets the engine advance its cues and drop the ones that have finished.
            engine.Update();
        }

        /// <summary>
        /// Shuts down the instance of the XACT objects.
        /// </summary>
        public static void Shutdown()
        {
            // The banks are disposed before the engine they were created with.
            soundbank.Dispose();
            wavebank.Dispose();
            engine.Dispose();
        }
    }
}
