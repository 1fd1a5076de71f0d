/*
 * Holds a mesh as face data plus flat vertex and normal coordinate arrays in double precision,
 * with float copies built by the constructors. Both constructors store the doubles first and then
 * derive the floats, so each float array starts with the same length and values as its double
 * source. TriangleMeshCoordinates walks the face data to emit the triangles as one flat coordinate
 * array. createCompositeWireMesh concatenates several producers into a new holder and rebases face
 * indices as it appends.
 */
using System;
using com.objectspace.jgl.adapters;

namespace com.renvonix.utils{

	public class DataMeshHolder : IDoubleDataMeshProducer {
      //
      // fields:
      //
		[NonSerialized]
		private IntArray			faceData;		// four or five mesh faces 

		[NonSerialized]
		private DoubleArray   normalDataDouble;
		[NonSerialized]
		private DoubleArray   vertexDataDouble;
		[NonSerialized]
		private FloatArray    normalData;
		[NonSerialized]
		private FloatArray    vertexData;
      //
      // constructor:
      //
        public DataMeshHolder(
		IntArray	faceData, 
            DoubleArray normalData, 
            DoubleArray vertexData)
        {
   	    this.faceData = faceData;
            normalDataDouble = normalData;
            vertexDataDouble = vertexData;
            // The float arrays are new arrays filled from the doubles here, so a later change to
            // the double arrays does not reach them.
            computeNormalFloats();
            computeVertexFloats();
        }

        public DataMeshHolder(
            double[] vertexDoubles, 
            double[] normalDoubles, 
            int[] faceInts)
        {
            vertexDataDouble = new DoubleArray(vertexDoubles);
            normalDataDouble = new DoubleArray(normalDoubles);
            faceData = new IntArray(faceInts);
            computeNormalFloats();
            computeVertexFloats();
        }
      //
      // access methods:
      //
	   public virtual IntArray FaceData{
		   get{
			   return faceData;
		   }
	   }

	   public virtual int FaceDataSize{
		   get{
			   return faceData.size();
		   }
	   }
      /// <summary>
      /// Counts coordinate values in the normal array, not whole normals.
      /// </summary>
      public virtual int NormalCount{
			get{
				return normalData.size();
			}
      }

	   public virtual FloatArray NormalData{
		   get{
			      return normalData;
		   }
	   }
	   public virtual DoubleArray NormalDoubleData{
		   get{
                  return normalDataDouble;
		   }
	   }

      // return the mesh coordinates in a triangleStrip all in one array.
      public virtual double[] TriangleMeshCoordinates{
         // Face data is a run of records, each a count n followed by 2n ints and ended by a zero
         // count, and the first entry of each pair is read as a vertex index. The first pass
         // counts three-entry records so the result can be sized at 9 doubles per triangle, and
         // records of any other size are skipped.
         get{
            int faceCount = 0;
            if (faceData.size() > 0){
                  int i = 0;
				      int numVertices = faceData.intAt(i);
				      while (numVertices > 0){
					      if (numVertices == 3)		faceCount++;
					      i += numVertices * 2 + 1;
					      numVertices = faceData.intAt(i);
				      }			
            }
            double[] vertices = new double[faceCount * 9];
            if (faceCount > 0){
                  int i = 0;
                  int index = 0;
				      int j = 0;
				      int numVertices = faceData.intAt(j);
				      while (numVertices > 0){
					      if (numVertices == 3){
									  // Multiplying the vertex index by 3 locates its x in the
									  // flat coordinate array, so vertex 2 reads doubles 6, 7 and
									  // 8.
									  index = 3 * faceData.intAt(j+1);
									  vertices[i] = vertexDataDouble.doubleAt(index); i++;
									  vertices[i] = vertexDataDouble.doubleAt(index + 1); i++;
									  vertices[i] = vertexDataDouble.doubleAt(index + 2); i++;
									  index = 3 * faceData.intAt(j+3);
									  vertices[i] = vertexDataDouble.doubleAt(index); i++;
										vertices[i] = vertexDataDouble.doubleAt(index + 1); i++;
									  vertices[i] = vertexDataDouble.doubleAt(index + 2); i++;
									  index = 3 * faceData.intAt(j+5);
									  vertices[i] = vertexDataDouble.doubleAt(index); i++;
									  vertices[i] = vertexDataDouble.doubleAt(index + 1); i++;
									  vertices[i] = vertexDataDouble.doubleAt(index + 2); i++;
					      }
					      j += numVertices * 2 + 1;  
					      numVertices = faceData.intAt(j);
				      }			
            }
            return vertices;
         }
      }
		/// <summary>
		/// Like NormalCount, this is the number of coordinate values, three per vertex, which is
		/// why createCompositeWireMesh divides it by 3.
		/// </summary>
		public virtual int VertexCount{
			get{
				return vertexData.size();
			}
		}

	   public virtual FloatArray VertexData{
		   get{
			      return vertexData;
		   }
	   }
	   public virtual DoubleArray VertexDoubleData{
		   get{
                  return vertexDataDouble;
		   }
	   }

      //
      // local methods:
      //
      private void computeNormalFloats(){
         int numNormals = normalDataDouble.size();
         float[] fNormals = new float[numNormals];
         for (int i = 0; i < numNormals; i++){
             fNormals[i] = (float) normalDataDouble.doubleAt(i);
         }
         normalData = new FloatArray(fNormals);
      }

      private void computeVertexFloats(){
         int numVertices = vertexDataDouble.size();
         float[] fVertices = new float[numVertices];
         for (int i = 0; i < numVertices; i++){
             fVertices[i] = (float) vertexDataDouble.doubleAt(i);
         }
         vertexData = new FloatArray(fVertices);
      }

///////////STATIC METHOD////////////////////
      public static IDoubleDataMeshProducer createCompositeWireMesh(
          System.Collections.Generic.List<IDoubleDataMeshProducer> wireMeshes) {
          // Sums the sizes across all inputs so each output array is allocated once.
          int totalVertices = 0;
          int totalNormals = 0;
          int totalFaceData = 0;
          foreach (IDoubleDataMeshProducer wireMesh in wireMeshes) {
              totalVertices += wireMesh.VertexCount;
              totalNormals += wireMesh.NormalCount;
              totalFaceData += wireMesh.FaceDataSize;
          }
          // Each input's face data ends with its own zero count, but the combined list keeps only
          // one terminator, so face sizes 8 and 5 from two meshes give 8 + 5 - 2 + 1 = 12.
          totalFaceData = totalFaceData - wireMeshes.Count + 1;
          double[] vertexDoubles = new double[totalVertices];
          double[] normalDoubles = new double[totalNormals];
          int[] faceInts = new int[totalFaceData];
          int vertexCount = 0;
          int normalCount = 0;
          int faceDataCount = 0;
          foreach (IDoubleDataMeshProducer wireMesh in wireMeshes)
          {
              double[] tempVertexDoubles = wireMesh.VertexDoubleData.get();
              int tempVertexCount = wireMesh.VertexCount;
              // Coordinates go after those already copied, starting at offset vertexCount.
              for (int i = 0; i < tempVertexCount; i++) {
                  vertexDoubles[vertexCount + i] = tempVertexDoubles[i];
              }
              double[] tempNormalDoubles = wireMesh.NormalDoubleData.get();
              int tempNormalCount = wireMesh.NormalCount;
              for (int i = 0; i < tempNormalCount; i++) {
                  normalDoubles[normalCount + i] = tempNormalDoubles[i];
              }
              int[] tempFaceInts = wireMesh.FaceData.get();
              int numVertices = tempFaceInts[0];
              int count = numVertices;
              int j = 1;
              while (numVertices > 0) {
                  faceInts[faceDataCount] = numVertices;
                  faceDataCount++;
                  while (j <= count) {
                      // Shifts each face entry past the vertices of earlier meshes: after a mesh
                      // with 12 coordinates, vertexCount / 3 is 4, so index 0 of the next mesh
                      // becomes 4.
                      faceInts[faceDataCount] = (tempFaceInts[j] + vertexCount / 3);
                      faceDataCount++;
                      j++;
                  }
                  numVertices = tempFaceInts[j];
                  count = j + numVertices;
                  j++;
              }
              vertexCount += tempVertexCount;
              normalCount += tempNormalCount;
          }
          // Writes the single shared terminating zero.
          faceInts[faceDataCount] = 0;
			return new DataMeshHolder(vertexDoubles, normalDoubles, faceInts);
		}
	}
}
