/*
 * Describes a polar pattern: a source figure copied a given number of times, each copy placed at a
 * seed point relative to a pattern center and turned one further step angle. The parameters are
 * stored as given, and CircularArrayedFigure builds the expanded CompositeFigureUV lazily and
 * caches it. Geometric queries, offsetting, primitive processing and mesh data delegate to that
 * composite.
 */
namespace com.renvonix.geometry;

using System;

public sealed class CircularArrayFigureUV : ComplexFigureUV
{
	private FigureUV sourceFigure;
	private PointUV sourceOrigin;
	private PointUV patternCenter;
	private PointUV patternSeed;
	private int numberCopies;
	private AngleUV includedAngle;

	/// <summary>
	/// Cleared by the SourceFigure setter and by modifyCircularArray, so it is rebuilt from the
	/// current parameters on next use.
	/// </summary>
	[NonSerialized]
	private CompositeFigureUV arrayedFigure;

	public FigureUV SourceFigure
	{
		set
		{
			this.sourceFigure = value;
			arrayedFigure = null;
			resetCachedData();
		}
		get
		{
			return sourceFigure;
		}
	}


	public PointUV PatternSeed
	{
		get
		{
			return patternSeed;
		}
	}

	public override AngleUV IncludedAngle
	{
		get
		{
			return includedAngle;
		}
	}

	public int NumberCopies
	{
		get
		{
			return numberCopies;
		}
	}

	public PointUV PatternCenter
	{
		get
		{
			return patternCenter;
		}
	}



	public override PointUV Centroid
	{
		get
		{
			return CircularArrayedFigure.Centroid;
		}
	}

	public FigureUV CircularArrayedFigure
	{
		get
		{
			if (arrayedFigure == null)
			{
				arrayedFigure = new CompositeFigureUV();

				FigureUV workFigure;
				AngleUV incrementalAngle = AngleUV.ZERO;

				TransformUV originToSourceTransform;
				// Each copy is shifted so the source origin sits at the seed relative to the
				// center, turned by its angle, then shifted back by the center: origin (0,0),
				// center (10,0) and seed (12,0) shift by (2,0) and then (10,0), putting copy 0's
				// origin on the seed.
				TransformUV sourceToWhereTransform = new TransformUV(1.0, 0.0, 0.0, 1.0, patternSeed.u - sourceOrigin.u - patternCenter.u, patternSeed.v - sourceOrigin.v - patternCenter.v);
				TransformUV whereToMasterTransform = new TransformUV(1.0, 0.0, 0.0, 1.0, patternCenter.u, patternCenter.v);
				// The included angle is the step between copies, not their span: 4 copies with a
				// quarter turn sit at 0, ¼, ½ and ¾ of a turn.
				AngleUV spacing = AngleUV.fromRadians(includedAngle.Radians);

				for (int copyNumber = 0; copyNumber < numberCopies; copyNumber++)
				{
					originToSourceTransform = sourceToWhereTransform;
					TransformUV incrementalTransform = new TransformUV(incrementalAngle.Cosine, incrementalAngle.Sine, -incrementalAngle.Sine, incrementalAngle.Cosine, 0, 0);
					originToSourceTransform = originToSourceTransform.multiply(incrementalTransform);
					originToSourceTransform = originToSourceTransform.multiply(whereToMasterTransform);

					workFigure = sourceFigure.copy();
					workFigure.applyTransform(originToSourceTransform);
					arrayedFigure.addFigure(workFigure);

					incrementalAngle = incrementalAngle.add(spacing);
				}
			}

			return arrayedFigure;
		}
	}

	public override PointUV End
	{
		get
		{
			return CircularArrayedFigure.End;
		}
	}

	public override PointUV Start
	{
		get
		{
			return CircularArrayedFigure.Start;
		}
	}

	public override bool Degenerate
	{
		get
		{
			return CircularArrayedFigure.Degenerate;
		}
	}


	public CircularArrayFigureUV(FigureUV sourceFigure, PointUV sourceOrigin, PointUV patternCenter, PointUV patternSeed, AngleUV includeAngle, int numberCopies)
	{
		modifyCircularArray(sourceFigure, sourceOrigin, patternCenter, patternSeed, includeAngle, numberCopies);
	}


	/// <summary>
	/// The transform is applied to a copy of the source and to its origin, the center and the
	/// seed, and the pattern is rebuilt from them; a mirroring transform, told by the sign of the
	/// determinant, turns the copies the other way.
	/// </summary>
	public override void applyTransform(TransformUV transform)
	{
		FigureUV transformedSource = sourceFigure.copy();
		transformedSource.applyTransform(transform);
		AngleUV transformedAngle = (transform.m00 * transform.m11 - transform.m01 * transform.m10) > 0 ? includedAngle : includedAngle.reverse();
		modifyCircularArray(transformedSource, transform.transform(sourceOrigin), transform.transform(patternCenter), transform.transform(patternSeed), transformedAngle, numberCopies);
	}

	public override FigureUV copy()
	{
		// Returns the expanded composite rather than another array figure, so the copy drops the
		// pattern parameters.
		return CircularArrayedFigure.copy();
	}

	public override object Clone()
	{
		return this.copy();
	}

	public override double getLength()
	{
		// Each copy is only shifted and turned, so the total is the source length times the copy
		// count.
		return numberCopies * sourceFigure.getLength();
	}

	public override FigureUV getOffsetFigure(double distance, bool isOutside)
	{
		return CircularArrayedFigure.getOffsetFigure(distance, isOutside);
	}

	public void modifyCircularArray(FigureUV sourceFigure, PointUV sourceOrigin, PointUV patternCenter, PointUV patternSeed, AngleUV includedAngle, int numberCopies)
	{
		this.sourceFigure = sourceFigure;
		this.sourceOrigin = sourceOrigin;
		this.patternCenter = patternCenter;
		this.patternSeed = patternSeed;
		this.includedAngle = includedAngle;
		this.numberCopies = numberCopies;

		arrayedFigure = null;
		resetCachedData();
	}


	public override void processPrimitives(IFigureFunctionUV function)
	{
		CircularArrayedFigure.processPrimitives(function);
	}

	public override void generateMeshData()
	{
		setMeshData(CircularArrayedFigure.VertexData.get(), CircularArrayedFigure.FaceData.get());
	}
}
