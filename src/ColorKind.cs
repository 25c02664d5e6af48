namespace Ixronex.ColorHelper {
    /// <summary>
    /// The three colors that the window edits, one at a time.
    /// </summary>
    internal enum ColorKind {
        Pen,
        Brush,
        Background
    }
}
