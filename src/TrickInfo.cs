/// <summary>
/// Read-only bundle of a trick, its color and a description, all set once by the constructor. A
/// default instance has a null description.
/// </summary>
public struct TrickInfo
{
    private Tricks mTrick;
    private ColorShape.ColorSet mColor;
    private string mDescription;

    public TrickInfo(Tricks trick, ColorShape.ColorSet color, string description)
    {
        mTrick = trick;
        mColor = color;
        mDescription = description;
    }

    public Tricks Trick
    {
        get { return mTrick; }
    }

    public string Description
    {
        get { return mDescription; }
    }

    public ColorShape.ColorSet Color
    {
        get { return mColor; }
    }
}
