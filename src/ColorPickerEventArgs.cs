namespace BraleTra
{
  using System;
  using System.Drawing;

  /// <summary>
  /// Carries the picked palette colour and its position 0 to 15 in the 4x4 grid.
  /// </summary>
  public class ColorPickerEventArgs : System.EventArgs
  {
    private Color FColor;
    private int FIndex;

    public ColorPickerEventArgs(Color color, int index)
    {
      FColor = color;
      FIndex = index;
    }

    public Color Color
    { get { return FColor; } }

    public int Index
    { get { return FIndex; } }
  }

  public delegate void ColorPickerEventHandler(object sender, ColorPickerEventArgs e);
}
