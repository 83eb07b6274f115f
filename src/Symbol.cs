/*
 * A shape and color pair, either drawn at random or given, that can be matched against another
 * symbol.
 */
using System.Text;

public class Symbol
{
    public Symbol()
    {
        Shape = ColorShape.Shapes.GetRandom();
        Color = ColorShape.Colors.GetRandom();
    }

    public Symbol(ColorShape.Shape shape, ColorShape.ColorSet color)
    {
        Shape = shape;
        Color = color;
    }

    public ColorShape.Shape Shape { get; set; }

    public ColorShape.ColorSet Color { get; set; }

    public bool Match(Symbol anotherSymbol)
    {
        // Equality of either attribute is enough, and symbols that differ in both do not match. A
        // null argument throws NullReferenceException.
        return Shape == anotherSymbol.Shape || Color == anotherSymbol.Color;
    }

    public override string ToString()
    {
        var sb = new StringBuilder("[Shape: ");
        sb.Append(Shape);
        sb.Append(", Color: ");
        sb.Append(Color);
        sb.Append("]");
        return sb.ToString();
    }
}
