/*
 * Serializable fade settings: a hit fade's duration and a default speed.
 */
using System;

[Serializable]
public class AlphaSettings
{
    [Serializable]
    public class Fade
    {
        public float duration;
    }

    public Fade onHit = new Fade();
    public float defaultFadeSpeed;
}
