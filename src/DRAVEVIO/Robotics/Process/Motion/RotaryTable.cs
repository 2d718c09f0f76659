using System;

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Process.Motion
{
  /// <summary>
  /// class to describe a rotary table which has all the mechanical properties needed to do the 
  /// transformation computing.
  /// </summary>
  public class RotaryTable
  {

    /// <summary>    
    /// Constructor.
    /// </summary>    
    public RotaryTable(Vector3 oriPos, Vector3 zDir, Vector3 oriDir, int index, double min, double max)
    {
      // The table frame takes oriDir as X, zDir as Z and their cross product as Y, so the result
      // is only orthonormal when both inputs are unit length and perpendicular.
      m_mat4 = new Matrix4(oriDir, zDir.Cross(oriDir), zDir, oriPos);
      m_index = index;
      m_pMin = min;
      m_pMax = max;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public RotaryTable(Matrix4 mat4, int index, double min, double max)
    {
      // A new matrix is built from the four columns, so later changes to the caller's matrix are
      // not reflected in this table.
      m_mat4 = new Matrix4(mat4.x, mat4.y, mat4.z, mat4.t);
      m_index = index;
      m_pMin = min;
      m_pMax = max;
    }

    /// <summary>
    /// Returns the table mat4.
    /// </summary>
    public Matrix4 Mat4
    {
      get { return m_mat4; }
    }
    
    /// <summary>
    /// Returns the index.
    /// </summary>
    public double Index 
    {
      // The int index is widened to double here, so a table built without an index still reads as
      // -1 only if no constructor set it.
      get { return m_index; }
    }

    /// <summary>
    /// Returns the max.
    /// </summary>
    public double Max 
    {
      get { return m_pMax; }
    }
    
    /// <summary>
    /// Returns the min.
    /// </summary>
    public double Min 
    {
      get { return m_pMin; }
    }

    private Matrix4 m_mat4;
    private int m_index = -1;
    private double m_pMin;
    private double m_pMax; 
  }
}
