/*
 * Mutable holder for a raster block's width, height, offset pair and two-dimensional float values.
 * The setters store values without checking that Values matches Width and Height.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class RasterInfo
{
	private int width;

	private int height;

	private int offsetX;

	private int offsetY;

	private float[,] values;

	public int Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	public int Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public int OffsetX
	{
		get
		{
			return offsetX;
		}
		set
		{
			offsetX = value;
		}
	}

	public int OffsetY
	{
		get
		{
			return offsetY;
		}
		set
		{
			offsetY = value;
		}
	}

	public float[,] Values
	{
		get
		{
			return values;
		}
		set
		{
			values = value;
		}
	}
}
