namespace Time_Pilot
{
#if WINDOWS || XBOX
    static class Program
    {
        static void Main(string[] args)
        {
            using (TimePilotGame game = new TimePilotGame())
            {
                game.Run();
            }
        }
    }
#endif
}
