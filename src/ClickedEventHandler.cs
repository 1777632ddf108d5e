/// <summary>
/// Click callback signature that takes a sender and ClickedEventArgs by value.
/// </summary>
public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);
