namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
	internal enum EdgeWeight
	{
		/// <summary>
		/// EdgeWeight for edges which are in a rectangle.
		/// </summary>
		IsInRectangle = 500,
		/// <summary>
		/// With IsInRectangle at 500 this gives 100, 50 and 10, so changing IsInRectangle rescales
		/// all three.
		/// </summary>
		IsInConnector = IsInRectangle / 5,
		IsNeighborConnector = IsInRectangle / 10,
		Free = IsInRectangle / 50
	}

	internal enum EdgeWeight_SideBySide
	{
		/// <summary>
		/// EdgeWeight for edges which are in a rectangle.
		/// </summary>
		IsInRectangle = 500,
		IsInConnector = IsInRectangle / 5,
		IsNeighborConnector = IsInRectangle / 10,
		Free = IsInRectangle / 50
	}

	internal enum EdgeWeight_TopOfEachOther
	{
		/// <summary>
		/// EdgeWeight for edges which are in a rectangle.
		/// </summary>
		IsInRectangle = 500,
		/// <summary>
		/// Here connector edges weigh the same as free edges, both 10.
		/// </summary>
		IsInConnector = Free,
		IsNeighborConnector = Free,
		Free = IsInRectangle / 50
	}
}
