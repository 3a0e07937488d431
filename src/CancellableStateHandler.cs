/// <summary>
/// With several handlers subscribed, each one receives the same ref cancel and sees what the
/// previous handler set.
/// </summary>
internal delegate void CancellableStateHandler(RecordReader2 item, bool state, ref bool cancel);
