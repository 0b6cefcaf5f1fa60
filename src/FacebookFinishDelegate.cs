/// <summary>
/// Called by scriptFB once a Facebook login has ended, with whether it succeeded.
/// </summary>
public delegate void FacebookFinishDelegate(bool success);
