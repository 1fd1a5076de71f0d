namespace com.renvonix.geometry
{
	/// <summary>
	/// Computes one small step of motion that, applied repeatedly, carries a current transform
	/// toward a target transform.
	/// </summary>
	public sealed class TransformXYZIterator
	{
		private TransformXYZ getIncTransform(TransformXYZ currentTransform, TransformXYZ targetTransform, int numIncrements)
		{
			return getIncTransform(currentTransform, targetTransform, null, numIncrements);
		}


		/// <summary>
		/// When center is null, the current translation is used as the pivot for the rotation.
		/// </summary>
		public TransformXYZ getIncTransform(TransformXYZ currentTransform, TransformXYZ targetTransform, PointXYZ center, int numIncrements)
		{
			if (center == null)
			{
				center = currentTransform.translationComponent().asPoint();
			}

			//move intBase and scene to common origin
			TransformXYZ tx = currentTransform.invert();

			// The relative transform from current to target is what gets split into steps, so the
			// result is a per-step delta rather than an absolute pose.
			TransformXYZ nextMatch = tx.multiply(targetTransform);

			//axis and angle from local origin to nextMatch
			PointXYZ origin = center;
			VectorXYZ axis = null;
			double angle = 0.0;
			nextMatch.asAxisAndAngle(out axis, out angle);

			// numIncrements must be nonzero; zero gives an infinite or undefined angle and
			// translation. Example: angle 1.2 rad over 4 steps gives 0.3 rad per step.
			double angleIncrement = angle/numIncrements;

			//no need to compute a translation for this transform
			TransformXYZ finalRot = TransformXYZ.newRotationAboutAxis(AngleUV.fromRadians(angle), new AxisXYZ(origin, axis));
			// Only the per-step rotation is returned; finalRot is built but not part of the
			// result.
			TransformXYZ rotOver = TransformXYZ.newRotationAboutAxis(AngleUV.fromRadians(angleIncrement), new AxisXYZ(origin, axis));

			//now split up the translation
			PointXYZ finalTrans = nextMatch.transform(center);

			// The offset from the pivot to where the target moves it is divided evenly, so 4 steps
			// over a 10 unit offset move 2.5 units each.
			TransformXYZ overTrans = TransformXYZ.newTranslation((new VectorXYZ(origin, finalTrans)).scale(1.0/(double)numIncrements));

			// Rotation and translation are concatenated in this order; swapping them changes where
			// the step lands.
			return TransformXYZ.newConcatenation(rotOver, overTrans);

		}
	}
}
