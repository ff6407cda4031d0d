namespace Com.Google.Android.Gms.Common.Api
{
  /// <summary>
  /// Represents a contract for something that can be notified when a Result has been completed.
  /// </summary>
  /// <typeparam name="R">The result type.</typeparam>
  public interface ResultCallback<R>
    where R : Result
  {
    /// <summary>
    /// A method that gets called when a result becomes available.
    /// </summary>
    /// <param name="arg_Result_1">Result.</param>
    void onResult(R arg_Result_1);
  }
}
