namespace Tools
{
    /// <summary>
    /// Countdown driven by the caller's DoCountdown. A looping timer restarts when it runs out and
    /// reports JustCompletedALoop for that call only; a one-shot timer stays completed.
    /// </summary>
    public class Timer
    {
        #region LOCAL VARIABLES
        private readonly float duration;
        private readonly bool isLooping;
        private float timeLeft;
        #endregion
        #region PROPERTIES
        public bool JustCompletedALoop { get; private set; }
        #endregion
        #region INITIALIZE
        public Timer(float duration, bool isLooping)
        {
            this.duration = duration;
            this.isLooping = isLooping;
            timeLeft = duration;
            JustCompletedALoop = false;
        }
        #endregion
        #region BASIC METHODS
        public void DoCountdown(float deltaTime)
        {
            if (JustCompletedALoop && !isLooping)
            {
                return;
            }
            timeLeft -= deltaTime;
            JustCompletedALoop = timeLeft <= 0f;
            if (JustCompletedALoop && isLooping)
            {
                timeLeft += duration;
            }
        }
        #endregion
    }
}
