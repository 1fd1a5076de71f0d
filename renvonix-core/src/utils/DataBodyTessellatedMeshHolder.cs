using System;
using System.Collections.Generic;

using com.renvonix.crypt;
using com.renvonix.geometry;

namespace com.renvonix.utils
{
    /// <summary>
    /// This container class is used to help facilitate communication with algorithms that need
    /// only the "polygon" aspect of the tessellated triangle-mesh representation of a surface.
    /// </summary>
    public class DataBodyTessellatedMeshHolder
    {
        private PointXYZ[] vertexCoordinates;
        private FaceInfo[] faceInfos;
        private IntPtr[] sourceFaceHandles;

        /// <summary>
        /// Construct a data-wrapper instance corresponding to a tessellated graphics
        /// output that has only polygon faces, i.e no line-segments and no points,
        /// but the polygon faces may be non-triangles.
        /// </summary>
        /// <param name="faceArray">
        /// List of faces.
        /// 
        /// Each face consists of three parts:
        /// - a positive integer n representing the number of vertices for this face
        ///   (a zero number here means it's the end of the list)
        /// - n integers, each is the index to a vertex for this face
        /// - a zero
        /// </param>
        /// <param name="vertexArray">
        /// An array of three double values for representing the location in space,
        /// always uses the Model-Coordinate Space convention.
        /// </param>
        /// <param name="sourceFaceHandleArray">
        /// Array of handles of B-Rep faces.
        /// </param>
        /// <returns>the new instance, or <code>null</code> if it is not valid.</returns>
        public static DataBodyTessellatedMeshHolder createInstance(int[] faceArray, double[] vertexArray, IntPtr[] sourceFaceHandleArray)
        {
            // Invalid input gives null instead of an instance that is only partly filled.
            DataBodyTessellatedMeshHolder retval = new DataBodyTessellatedMeshHolder(faceArray, vertexArray,sourceFaceHandleArray);
            if (!retval.IsValid)
            {
                return null;
            }
            return retval;
        }

        private DataBodyTessellatedMeshHolder()
        {
        }

        private DataBodyTessellatedMeshHolder(int[] faceArray, double[] vertexArray, IntPtr[] sourceFaceHandleArray)
        {
            // The minimum input is three vertices (9 doubles) and one triangle record (7 ints).
            // For shorter input the fields stay null, so IsValid is false.
            if (vertexArray.Length < 9 || faceArray.Length < 7)
            {
                return;
            }

            //-- find total number of faces
            int totalPolyFaceCount = 0;
            // Each face record is a vertex count n followed by 2n ints, with vertex indices at the
            // odd offsets after the count. Example: [3, a, _, b, _, c, _] takes 7 ints, and the
            // next count is at offset 7.
            int loopCounter = 0;
            int curNodesCount = faceArray[loopCounter];
            // The list must end with a count of zero or less. Reading past the array end throws
            // IndexOutOfRangeException.
            while (curNodesCount > 0)
            {
                // Only triangles are counted. Faces with other counts are stepped over and
                // dropped.
                if (curNodesCount == 3)
                {
                    totalPolyFaceCount++;
                }
                loopCounter += (curNodesCount * 2 + 1);
                curNodesCount = faceArray[loopCounter];
            }


            // One handle per triangle, in triangle order. Any other count leaves the instance
            // invalid.
            if (sourceFaceHandleArray.Length != totalPolyFaceCount)
            {
                return;
            }

            faceInfos = new FaceInfo[totalPolyFaceCount];

            //-- record infos about faces' vertices
            totalPolyFaceCount = 0;
            loopCounter = 0;
            curNodesCount = faceArray[loopCounter];
            while (curNodesCount > 0)
            {
                if (curNodesCount == 3)
                {
                    // Vertex indices are stored as given, not checked against the vertex count.
                    faceInfos[totalPolyFaceCount] = new FaceInfo(
                            faceArray[loopCounter + 1],
                            faceArray[loopCounter + 3],
                            faceArray[loopCounter + 5]);
                    totalPolyFaceCount++;
                }
                loopCounter += (curNodesCount * 2 + 1);
                curNodesCount = faceArray[loopCounter];
            }

            // Integer division drops 1 or 2 trailing doubles. For example, 10 doubles give 3
            // vertices.
            int totalVertexCount = vertexArray.Length / 3;
            vertexCoordinates = new PointXYZ[totalVertexCount];
            for (int vertexCounterL = 0; vertexCounterL < totalVertexCount; vertexCounterL++)
            {
                vertexCoordinates[vertexCounterL] = new PointXYZ(vertexArray[3 * vertexCounterL],
                                                               vertexArray[3 * vertexCounterL + 1],
                                                               vertexArray[3 * vertexCounterL + 2]);
            }

            // Assigned last. sourceFaceHandles being non-null therefore means the constructor
            // finished, which IsValid relies on.
            sourceFaceHandles = sourceFaceHandleArray;
        }

        /// <summary>
        /// Is this a valid data-wrapper instance representing a valid tessellated graphics output?
        /// </summary>
        public bool IsValid
        {
            get
            {
                // All three fields are set only when the constructor runs to the end. Any early
                // return leaves them null.
                if (vertexCoordinates == null || faceInfos == null || sourceFaceHandles == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// How many vertices are there in the polygon-mesh representation of this
        /// data-wrapper instance?
        /// </summary>
        public int VertexCount
        {
            get
            {
                if (vertexCoordinates == null)
                {
                    return 0;
                }
                return vertexCoordinates.Length;
            }
        }

        /// <summary>
        /// How many faces are there in the tessellation of this data-wrapper instance?
        /// </summary>
        public int FaceCount
        {
            get
            {
                if (faceInfos == null)
                {
                    return 0;
                }
                return faceInfos.Length;
            }
        }

        /// <summary>
        /// Retrive the space-coordinates of a vertex by its the vertex index.
        /// </summary>
        /// <param name="index">
        /// the vertex index, must be in the range of [0, VertexCount)
        /// </param>
        /// <returns>
        /// If the method can not find any vertex with the specified index in the
        /// polygon-mesh representation, return <code>null</code>.
        /// <code>null</code> is also returned if the data-wrapper instance is invalid.
        /// </returns>
        public PointXYZ getCoordinateOfVertex(int index)
        {

            if (vertexCoordinates == null)
            {
                return null;
            }

            // Valid range is [0, Length - 1]. Anything outside it gives null instead of throwing.
            if (index < 0 || index > vertexCoordinates.Length - 1)
            {
                return null;
            }

            return vertexCoordinates[index];
        }

        /// <summary>
        /// Retrive the indicies of the 3 vertices of a particular polygon
        /// in the tessellation.
        /// </summary>
        /// <param name="faceIndex">
        /// the index of the polygon in the tessellation.
        /// </param>
        /// <param name="vt1Index">
        /// The index of the 1st vertex will be returned in this parameter.
        /// </param>
        /// <param name="vt2Index">
        /// The index of the 2nd vertex will be returned in this parameter.
        /// </param>
        /// <param name="vt3Index">
        /// The index of the 3rd vertex will be returned in this parameter.
        /// </param>
        /// <returns>
        /// If the method can not find any face with the specified index in the
        /// tessellation, or the data-wrapper instance is not valid, then the three
        /// output parameters[vt1Index, vt2Index, vt3Index] will all be zero, and
        /// the method returns false.
        /// Otherwise, the method return true, and the three output parameters
        /// contain certain number values.
        /// </returns>
        public bool getVertexIndicesOfFace(int faceIndex, out int vt1Index, out int vt2Index, out int vt3Index)
        {
            // Outputs are zeroed first so that every false return leaves them at zero.
            vt1Index = 0;
            vt2Index = 0;
            vt3Index = 0;

            if (faceInfos == null)
            {
                return false;
            }

            // Same bounds rule as getCoordinateOfVertex.
            if (faceIndex < 0 || faceIndex > faceInfos.Length - 1)
            {
                return false;
            }

            vt1Index = faceInfos[faceIndex].vtIndex[0];
            vt2Index = faceInfos[faceIndex].vtIndex[1];
            vt3Index = faceInfos[faceIndex].vtIndex[2];

            return true;
        }

        /// <summary>
        /// Retrive the handle of a B-Rep face by the index of a polygon
        /// in the tessellation for this graphics output.
        /// </summary>
        /// <param name="faceIndex">the index of the polygon in the tessellation.</param>
        /// <returns>
        /// the face handle, or <code>null</code> if there is none for the index.
        /// </returns>
        public IntPtr? getSourceFaceHandleOfPolyFace(int faceIndex)
        {
            if (sourceFaceHandles == null)
            {
                return null;
            }

            // Null means either an invalid instance or an index outside [0, Length - 1].
            if (faceIndex < 0 || faceIndex > sourceFaceHandles.Length - 1)
            {
                return null;
            }

            return (IntPtr?)sourceFaceHandles[faceIndex];
        }

        /// <summary>
        /// This is an internal class used to hold infomation about
        /// each triangle polygon in the tessellation.
        /// Each polygon is represented by a FaceInfo instance, which
        /// contains the indecies of the 3 vertices of the polygon.
        /// </summary>
        private class FaceInfo
        {
            /// <summary>
            /// Always exactly three entries, one per triangle corner.
            /// </summary>
            public readonly int[] vtIndex = new int[3];     //indices for the 3 vertex of the triangle

            public FaceInfo(int vt1Index, int vt2Index, int vt3Index)
            {
                vtIndex[0] = vt1Index;
                vtIndex[1] = vt2Index;
                vtIndex[2] = vt3Index;
            }
        }
    }
}
