namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// The game's own actions, bound per profile to keys and buttons. Saved by name, so a value
    /// must not be renamed. None means unbound.
    /// </summary>
    public enum SPPKeys
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Jump,
        Shoot,
        AltShoot,
        Confirm,
        Cancel,
        Start,
        Special,
        AnyKey
    }
}
