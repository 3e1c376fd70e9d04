namespace PAT.PAR.Ultility
{
    /// <summary>The module's settings, as the options panel shows and stores them.</summary>
    public static class PARUltility
    {
        /// <summary>Apply maximal progress: "τ" steps happen as soon as they can.</summary>
        public static bool TAU_URGENT = false;

        /// <summary>Open .rts model files with the running program.</summary>
        public static bool LINK_PAR = true;

        public static int TIME_REFINEMENT_CLOCK_CEILING = 32767;

        public static int TIME_REFINEMENT_CLOCK_FLOOR = -32768;
    }
}
