/// <summary>
/// Callback that receives an item's record reader and a record builder, returning nothing.
/// </summary>
internal delegate void ItemAddedHandler(RecordReader2 item, RecordBuilder builder);
