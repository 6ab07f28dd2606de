namespace Tang3
{
    /// <summary>
    /// Pad face buttons. None of them is 0: InputManager.GetButton reads id 0 as no button.
    /// </summary>
    public enum Buttons
    {
        A = 1,
        B,
        X,
        Y,
    }
}
