/// <summary>
/// Read-only value holding a sender scene string fixed at construction.
/// </summary>
public struct NavigationInfo
{
  private string mSenderScene;

  public NavigationInfo(string senderScene)
  {
    mSenderScene = senderScene;
  }

  public string SenderScene { get { return mSenderScene; } }
}
