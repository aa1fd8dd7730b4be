namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the tween should play.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// What an animation or a tween should do when it's disabled.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Numbered like Direction: -1 with Reverse, 1 with Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// What an animation or tween should do when it's enabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// Zero, so an unset field of this type means DoNothing.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
