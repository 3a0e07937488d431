/// <summary>
/// Callback that receives a RecordReader2 together with a true or false state.
/// </summary>
internal delegate void ItemStateHandler(RecordReader2 item, bool state);
