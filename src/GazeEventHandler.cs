/// <summary>
/// Gaze callback signature that takes a sender and GazeEventArgs by value.
/// </summary>
public delegate void GazeEventHandler(object sender, GazeEventArgs e);
