/*
 * Holds mass-property results: volume, mass, centre of gravity, inertia arrays, principal axes,
 * surface area and the accuracy achieved. Every value is set once in the constructor, and there
 * are no setters. The imported-file factory leaves the inertia arrays and axes null. The zero
 * factory fills them with zeros and unit axes.
 */
using System;
namespace com.renvonix.topology
{
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using PointXYZ = com.renvonix.geometry.PointXYZ;

	[Serializable()]
	public class MassProperties
	{
	  private double volume;
	  private double mass;
	  private PointXYZ centerofGravity;
	  private double[] massMomentofInertia;
	  private double[] principalMomentofInertia;
	  private VectorXYZ principalAxisX;
	  private VectorXYZ principalAxisY;
	  private VectorXYZ principalAxisZ;
	  private double surfaceArea;
	  private double achievedAccuracy;

		/// <summary>
		/// Callers must null-check the inertia arrays and principal axes of the result. The
		/// accuracy is fixed at ACCURACY_MEDIUM, which is 0.01.
		/// </summary>
		public static MassProperties newImportedFileMassProperties(double volume, PointXYZ centroid, double surfaceArea, double mass)
		{
			return new MassProperties(volume, centroid, null, null, null, null, null, surfaceArea, mass, ACCURACY_MEDIUM);
		}

		public static MassProperties newZeroMassProperty()
		{
			// massMomentofInertia gets 6 zero entries and principalMomentofInertia gets 3. The
			// axes are the unit normals along X, Y and Z.
			return new MassProperties(0.0, PointXYZ.ORIGIN_XYZ, new double[6], new double[3], VectorXYZ.UNIT_NORMAL_X, VectorXYZ.UNIT_NORMAL_Y, VectorXYZ.UNIT_NORMAL_Z, 0.0, 0.0, ACCURACY_HIGH);
		}

	  /// <summary>
	  /// Tolerance levels, each ten times tighter than the one before: 0.1, 0.01, 0.001 and 0.0001.
	  /// </summary>
	  public const double ACCURACY_LOW = 0.1;
	  public const double ACCURACY_MEDIUM = 0.01;
	  public const double ACCURACY_HIGH = 0.001;
	  public const double ACCURACY_VERYHIGH = 0.0001;

		public virtual double Volume
		{
			get
			{
				return volume;
			}
		}

		public virtual double Mass
		{
			get
			{
				return mass;
			}
		}

		public virtual PointXYZ CenterofGravity
		{
			get
			{
				return centerofGravity;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so writing into it changes this object.
		/// PrincipalMomentofInertia behaves the same way.
		/// </summary>
		public virtual double[] MassMomentofInertia
		{
			get
			{
				return massMomentofInertia;
			}
		}

		public virtual double[] PrincipalMomentofInertia
		{
			get
			{
				return principalMomentofInertia;
			}
		}

		public virtual VectorXYZ PrincipalAxisX
		{
			get
			{
				return principalAxisX;
			}
		}

		public virtual VectorXYZ PrincipalAxisY
		{
			get
			{
				return principalAxisY;
			}
		}

		public virtual VectorXYZ PrincipalAxisZ
		{
			get
			{
				return principalAxisZ;
			}
		}

		public virtual double SurfaceArea
		{
			get
			{
				return surfaceArea;
			}
		}

		public virtual double AchievedAccuracy
		{
			get
			{
				return achievedAccuracy;
			}
		}

		/// <summary>
		/// In the positional order, mass comes after surfaceArea rather than after volume, and
		/// callers must follow it. Arrays and vectors are kept by reference.
		/// </summary>
		public MassProperties(double volume, PointXYZ centerofGravity, double[] massMomentofInertia, double[] principleMomentofInertia, VectorXYZ principalAxisX, VectorXYZ principalAxisY, VectorXYZ principalAxisZ, double surfaceArea, double mass, double achievedAccuracy)
		{
			this.volume = volume;
			this.centerofGravity = centerofGravity;
			this.massMomentofInertia = massMomentofInertia;
			this.principalMomentofInertia = principleMomentofInertia;
			this.principalAxisX = principalAxisX;
			this.principalAxisY = principalAxisY;
			this.principalAxisZ = principalAxisZ;
			this.surfaceArea = surfaceArea;
			this.mass = mass;
			this.achievedAccuracy = achievedAccuracy;
		}
	}

}
