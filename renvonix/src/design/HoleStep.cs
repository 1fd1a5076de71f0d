namespace com.renvonix.design
{
	/// <summary>
	/// One step of a stepped hole: depth, diameter, direction, taper and a root point that can come
	/// from a producer.
	/// </summary>
	public class HoleStep
	{
		public virtual double Depth
		{
			get
			{
				return depth;
			}
			
			set
			{
				this.depth = value;
			}
			
		}

		public virtual double Diameter
		{
			get
			{
				return diameter;
			}

			set
			{
				this.diameter = value;
			}

		}

		public virtual com.renvonix.geometry.VectorXYZ Direction
		{
			get
			{
				return direction;
			}
			set
			{
				this.direction = value;
			}
		}

		public virtual com.renvonix.geometry.PointXYZ RootPoint
		{
			get
			{
				// When a producer is set, the point is asked for again on every read and cached,
				// so it follows later changes in whatever the producer measures.
				if (rootPointProducer != null)
				{
					rootPoint = rootPointProducer.getPoint();
				}
				// With no producer and no cached point, or when the producer returns null, callers
				// get the origin instead of null.
				if (rootPoint == null)
					return com.renvonix.geometry.PointXYZ.ORIGIN_XYZ;
				else
					return rootPoint;
			}			
		}
        /// <summary>
        /// Determine whether he local or global rootPoint need to updated before intersection queries.
        /// Uses callback obj for normal appilcation, scriptIntereace applications should use getPoint
        /// When creating holes as a operation over a part element witn n known orientatin 
        /// </summary>
        public virtual com.renvonix.geometry.IPointProducerXYZ RootPointProducer
		{
			get
			{
				return rootPointProducer;
			}
			set
			{
				// The cached point is cleared here so a point from the previous producer is never
				// returned after the swap.
				rootPointProducer = value;
				rootPoint = null;
			}
		}
        public virtual com.renvonix.geometry.AngleUV Taper
		{
			get
			{
				return taper;
			}
			set
			{
				this.taper = value;
			}
		}
		
		/// <summary> This is a digest of the version of the user interface that was
		/// used to create this feature. Depending on the settings of the system,
		/// there may be different implementations of section generation for the
		/// sweep. This digest is used to activate the required version.
		/// 
		/// </summary>
		/// <returns> The ID of the UI module.
		/// </returns>
		public virtual int getID()
		{			
			// Holds whatever value was passed to the constructor; nothing in this class changes
			// it.
			return this.ID;
		}
        public virtual bool CanHaveThreads
		{
			get
			{				
				return canHaveThreads;
			}			
		}

		private double depth;
		private double diameter;
		private com.renvonix.geometry.VectorXYZ direction;

		/// <summary>
		/// The cached point is not serialized, so after deserialization it stays null until the
		/// producer supplies one again, and until then the getter falls back to the origin.
		/// </summary>
		[System.NonSerialized]
		private com.renvonix.geometry.PointXYZ rootPoint;
        private com.renvonix.geometry.IPointProducerXYZ rootPointProducer;
        private com.renvonix.geometry.AngleUV taper;
		/// <summary>The version of the user interface that was used to create this
		/// feature.
		/// </summary>
		private int ID;
        private bool canHaveThreads;

		/// <summary>This constructor creates a HoleStep by supplying values for
		/// </summary>
		/// <param name="depth">The depth of Hole step.
		/// </param>
		/// <param name="diameter">The diameter of the Hole step.
		/// </param>
		/// <param name="direction">The direction of of hole step.
		/// </param>
		/// <param name="rootPointProducer">The Head point for the side.
		/// </param>
		/// <param name="ID">The ID of the feature md to which this Hole step belongs.
		/// </param>

		public HoleStep(double depth, double diameter, com.renvonix.geometry.VectorXYZ direction, com.renvonix.geometry.IPointProducerXYZ rootPointProducer,
                            com.renvonix.geometry.AngleUV taper, int ID, bool canHaveThreads = false)
		{
			this.depth = depth;
			this.diameter = diameter;
			this.direction = direction;
			this.rootPointProducer = rootPointProducer;
			this.taper = taper;
			this.ID = ID;
            // canHaveThreads is optional and defaults to false; it is read-only after
            // construction.
            this.canHaveThreads = canHaveThreads;
		}

		/// <summary>
		/// Applies a scaling factor to the Hole step. This is used in 2-way editing when
		/// the magnitude of Diameter or Depth changes.
		/// </summary>
		public virtual void applyScale(com.renvonix.geometry.ScaleFactor scaleFactor)
		{
			// Only the magnitude scales lengths, so a factor of 2 turns depth 5 and diameter 3
			// into 10 and 6. Taper and the root point are left as they are.
			depth = scaleFactor.magnitude * depth;
			diameter = scaleFactor.magnitude * diameter;
			// The direction goes through the scale's transform rather than the magnitude, so
			// mirroring or non-uniform scaling can reorient it.
			direction = scaleFactor.transformXYZ.transform(direction);
		}
	}
}
