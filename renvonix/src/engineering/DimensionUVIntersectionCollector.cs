/*
 * Gathers intersection parameters into one list per DimensionUV subfigure they were found on. The
 * dictionary is created by the first addIntersection call, so IntersectionsMap stays null until
 * then, and IsEmpty treats a null and an empty map alike.
 */
using System;
using System.Collections.Generic;

using com.renvonix.geometry;

namespace com.renvonix.engineering
{
    /**
     * Used to collect axis intersections with subfigures, keyed by subfigure.
     */
    public class DimensionUVIntersectionCollector
    {
        Dictionary<DimensionUV.DimensionSubFigureID, List<Double>> subfigureIntersectionsMap;

        public DimensionUVIntersectionCollector()
        {

        }

        /// <summary>
        /// Appends rather than replaces, so calling twice for one subfigure with [0.2] and then
        /// [0.2, 0.7] leaves [0.2, 0.2, 0.7], duplicates kept. An empty list still creates the
        /// entry, which makes IsEmpty false.
        /// </summary>
        public void addIntersection(List<Double> intersectionParams, DimensionUV.DimensionSubFigureID figureID)
        {
            List<double> existingIntersections = null;

            if (this.subfigureIntersectionsMap == null)
                this.subfigureIntersectionsMap = new Dictionary<DimensionUV.DimensionSubFigureID, List<Double>>();

            this.subfigureIntersectionsMap.TryGetValue(figureID, out existingIntersections);            
            if (existingIntersections == null)
            {
                existingIntersections = new List<double>();
                this.subfigureIntersectionsMap.Add(figureID, existingIntersections);
            }

            existingIntersections.AddRange( intersectionParams);
        }

        public bool IsEmpty
        {
            get
            {
                return this.subfigureIntersectionsMap == null || this.subfigureIntersectionsMap.Count == 0;
            }
        }

        public Dictionary<DimensionUV.DimensionSubFigureID, List<Double>> IntersectionsMap
        {
            get
            {
                return this.subfigureIntersectionsMap;
            }
        }
    }
}
