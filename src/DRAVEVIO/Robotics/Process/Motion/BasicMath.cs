/*
 * Static helpers convert robot poses held in plain double arrays between three layouts: 16-entry
 * row-major 4x4 homogeneous transforms with translation at indices 3, 7 and 11; 7-entry
 * position-plus-quaternion arrays ordered x, y, z, w, qx, qy, qz; and 6-entry
 * position-plus-roll/pitch/yaw arrays in degrees. The conversions chain through one another: RPY
 * reaches a transform by way of a quaternion, a transform reaches RPY by way of a quaternion too,
 * and direction/normal vectors are first built into an orthonormal frame. Every array output
 * except CalibXFormMultiply's outXFormDev is a ref parameter that the method replaces with a fresh
 * array, so arrays the caller passes in are not written in place.
 */
using DRAVEVIO.Robotics.Math;
using System;

namespace DRAVEVIO.Robotics.Process.Motion
{
	internal class BasicMath
	{
		/// <summary>
		/// Row-major 4x4 identity built in the static constructor; one array instance is handed to
		/// every reader, so writing into its elements changes it for all of them.
		/// </summary>
		public static double[] XFormIdentity;

		/// <summary>
		/// Sixteen zeros, also built once in the static constructor.
		/// </summary>
		public static double[] XFormZero;

		/// <summary>
		/// True when the Euclidean norm of the four components is within 1e-4 of 1; e.g. (1, 0, 0,
		/// 0) passes, while (1, 0, 0, 0.1) has norm about 1.005 and fails.
		/// </summary>
		public static bool QuaternionValidation(double q1, double q2, double q3, double q4)
		{
			double norm = q1 * q1 + q2 * q2 + q3 * q3 + q4 * q4;
			norm = System.Math.Sqrt(norm);
			if (System.Math.Abs(norm - 1.0) > 0.0001)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Euclidean distance between the quaternion parts (indices 3 to 6) of two 7-entry poses,
		/// compared component by component; identical quaternions give 0 and the position entries
		/// are ignored.
		/// </summary>
		public static double ErrorOrientation(double[] inPointQuaternion1, double[] inPointQuaternion2)
		{
			double dw = inPointQuaternion1[3] - inPointQuaternion2[3];
			double dx = inPointQuaternion1[4] - inPointQuaternion2[4];
			double dy = inPointQuaternion1[5] - inPointQuaternion2[5];
			double dz = inPointQuaternion1[6] - inPointQuaternion2[6];
			return System.Math.Sqrt(dw * dw + dx * dx + dy * dy + dz * dz);
		}

		/// <summary>
		/// Straight-line distance between the positions in indices 0 to 2; orientation entries are
		/// ignored, so 6-entry RPY arrays work as well.
		/// </summary>
		public static double ErrorPosition(double[] inPointQuaternion1, double[] inPointQuaternion2)
		{
			double dx = inPointQuaternion1[0] - inPointQuaternion2[0];
			double dy = inPointQuaternion1[1] - inPointQuaternion2[1];
			double dz = inPointQuaternion1[2] - inPointQuaternion2[2];
			return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		/// <summary>
		/// Inverts a rigid transform without general inversion: rotation R becomes its transpose
		/// and translation t becomes -Rᵀt, which is a true inverse only when the upper-left 3x3 is
		/// orthonormal. Example: identity rotation with t = (1, 2, 3) gives translation (-1, -2,
		/// -3).
		/// </summary>
		public static void XFormInverse(double[] inXForm, ref double[] outXForm)
		{
			double[] rotation = new double[9];
			double[] translation = new double[3];
			double[] transposed = new double[9];
			double[] inverseTranslation = new double[3];
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					rotation[3 * i + j] = inXForm[i * 4 + j];
				}
			}
			for (int k = 0; k < 3; k++)
			{
				translation[k] = inXForm[k * 4 + 3];
			}
			// MatrixTranspose returns 16 entries even for 3x3 input; only the first nine are used
			// below.
			BasicMath.MatrixTranspose(rotation, 3, 3, ref transposed);
			// Multiplying the 3x3 by the 3x1 translation (col2 = 1) yields Rᵀt as three values.
			BasicMath.MatrixMultiply(transposed, 3, 3, translation, 1, ref inverseTranslation);
			for (int l = 0; l < 3; l++)
			{
				inverseTranslation[l] = -inverseTranslation[l];
			}
			outXForm = new double[16];
			for (int m = 0; m < 3; m++)
			{
				for (int n = 0; n < 3; n++)
				{
					outXForm[m * 4 + n] = transposed[3 * m + n];
				}
			}
			for (int row = 0; row < 3; row++)
			{
				outXForm[row * 4 + 3] = inverseTranslation[row];
			}
			for (int col = 0; col < 3; col++)
			{
				outXForm[12 + col] = 0.0;
			}
			outXForm[15] = 1.0;
		}

		/// <summary>
		/// Copies the translation into entries 0 to 2 and writes the rotation as w, x, y, z into
		/// entries 3 to 6. Magnitudes come from the diagonal and trace; signs of x, y and z come
		/// from the off-diagonal pairs. Example: identity gives trace 3, w = sqrt(4)/2 = 1 and x =
		/// y = z = 0.
		/// </summary>
		public static void XFormToQuaternion(double[] inXForm, ref double[] outPointQuaternion)
		{
			double qw = 1.0;
			double qx = 0.0;
			double qy = 0.0;
			double qz = 0.0;
			double[] diagonal = new double[3];
			double m00 = inXForm[0];
			double m10 = inXForm[4];
			double m20 = inXForm[8];
			double m01 = inXForm[1];
			double m11 = inXForm[5];
			double m21 = inXForm[9];
			double m02 = inXForm[2];
			double m12 = inXForm[6];
			double m22 = inXForm[10];
			outPointQuaternion = new double[7];
			outPointQuaternion[0] = inXForm[3];
			outPointQuaternion[1] = inXForm[7];
			outPointQuaternion[2] = inXForm[11];
			double trace = m00 + m11 + m22;
			// A trace at or below -1 would put a negative value under the square root, so w is
			// forced to 0 and the near-180-degree branch takes over.
			if (trace + 1.0 > 0.0)
			{
				qw = System.Math.Sqrt(trace + 1.0) / 2.0;
			}
			else
			{
				qw = 0.0;
			}
			// Taking signs from off-diagonal differences only works while w is clearly nonzero;
			// near 180 degrees those differences shrink toward zero and carry no sign.
			if (System.Math.Abs(qw) > 0.0002)
			{
				qx = System.Math.Sqrt(System.Math.Abs(1.0 + 2.0 * m00 - trace)) / 2.0;
				if (m21 < m12)
				{
					qx *= -1.0;
				}
				qy = System.Math.Sqrt(System.Math.Abs(1.0 + 2.0 * m11 - trace)) / 2.0;
				if (m02 < m20)
				{
					qy *= -1.0;
				}
				qz = System.Math.Sqrt(System.Math.Abs(1.0 + 2.0 * m22 - trace)) / 2.0;
				if (m10 < m01)
				{
					qz *= -1.0;
				}
			}
			else
			{
				// Near 180 degrees the largest of sqrt(|m_ii + 1| / 2) becomes the divisor, so the
				// other two components come from off-diagonals without dividing by a tiny number.
				// Example: a half turn about z has diagonal (-1, -1, 1), index 2 wins, z = 1 and x
				// = y = 0.
				qw = 0.0;
				diagonal[0] = System.Math.Sqrt(System.Math.Abs(m00 + 1.0) / 2.0);
				diagonal[1] = System.Math.Sqrt(System.Math.Abs(m11 + 1.0) / 2.0);
				diagonal[2] = System.Math.Sqrt(System.Math.Abs(m22 + 1.0) / 2.0);
				int maxIndex = 0;
				double maxValue = diagonal[0];
				// Strict less-than keeps the lowest index on ties.
				for (int i = 0; i < 3; i++)
				{
					if (maxValue < diagonal[i])
					{
						maxIndex = i;
						maxValue = diagonal[i];
					}
				}
				switch (maxIndex)
				{
				case 0:
					qx = diagonal[0];
					qy = m10 / (2.0 * diagonal[0]);
					qz = m20 / (2.0 * diagonal[0]);
					break;
				case 1:
					qy = diagonal[1];
					qx = m01 / (2.0 * diagonal[1]);
					qz = m21 / (2.0 * diagonal[1]);
					break;
				case 2:
					qz = diagonal[2];
					qx = m02 / (2.0 * diagonal[2]);
					qy = m12 / (2.0 * diagonal[2]);
					break;
				}
			}
			outPointQuaternion[3] = qw;
			outPointQuaternion[4] = qx;
			outPointQuaternion[5] = qy;
			outPointQuaternion[6] = qz;
		}

		/// <summary>
		/// Goes through the quaternion form, so the angles follow QuaternionToRPY's conventions,
		/// including its gimbal-lock handling and degree output.
		/// </summary>
		public static void XFormToRPY(double[] inXForm, ref double[] outPointRPY)
		{
			double[] inPointQuaternion = null;
			BasicMath.XFormToQuaternion(inXForm, ref inPointQuaternion);
			BasicMath.QuaternionToRPY(inPointQuaternion, ref outPointRPY);
		}

		/// <summary>
		/// Replaces the reference with a new array; an array the caller passed in is left
		/// untouched.
		/// </summary>
		public static void XFormMakeIdentity(ref double[] inOutXForm)
		{
			inOutXForm = new double[16];
			for (int i = 0; i < 16; i++)
			{
				if (i == 0 || i == 5 || i == 10 || i == 15)
				{
					inOutXForm[i] = 1.0;
				}
				else
				{
					inOutXForm[i] = 0.0;
				}
			}
		}

		/// <summary>
		/// Row-major product inXForm1 × inXForm2; the += accumulation relies on the new array
		/// starting at zero, and swapping the arguments changes the result.
		/// </summary>
		public static void XFormMultiply(double[] inXForm1, double[] inXForm2, ref double[] outXForm)
		{
			outXForm = new double[16];
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					for (int k = 0; k < 4; k++)
					{
						outXForm[i * 4 + j] += inXForm1[i * 4 + k] * inXForm2[k * 4 + j];
					}
				}
			}
		}

		/// <summary>
		/// Computes inXForm1 × inXForm2 as XFormMultiply does and, for each of four columns m,
		/// left-multiplies the 16-entry matrix formed by inXForm2Dev[*][m] by inXForm1. outXFormDev
		/// is neither allocated nor cleared here: it must already hold at least 16 rows of four
		/// entries, and the products are added to whatever it contains.
		/// </summary>
		public static void CalibXFormMultiply(double[] inXForm1, double[] inXForm2, double[][] inXForm2Dev, ref double[] outXForm, ref double[][] outXFormDev)
		{
			outXForm = new double[16];
			for (int i = 0; i < 16; i++)
			{
				outXForm[i] = 0.0;
			}
			for (int j = 0; j < 4; j++)
			{
				for (int k = 0; k < 4; k++)
				{
					for (int l = 0; l < 4; l++)
					{
						outXForm[j * 4 + k] += inXForm1[j * 4 + l] * inXForm2[l * 4 + k];
						for (int m = 0; m < 4; m++)
						{
							outXFormDev[j * 4 + k][m] += inXForm1[j * 4 + l] * inXForm2Dev[l * 4 + k][m];
						}
					}
				}
			}
		}

		/// <summary>
		/// Transposes a row × col row-major matrix into col × row, moving entry (i, j) to index row
		/// * j + i; the output always has 16 entries, so row * col must not exceed 16.
		/// </summary>
		public static void MatrixTranspose(double[] inMatrix, int row, int col, ref double[] outMatrix)
		{
			outMatrix = new double[16];
			for (int i = 0; i < row; i++)
			{
				for (int j = 0; j < col; j++)
				{
					outMatrix[row * j + i] = inMatrix[col * i + j];
				}
			}
		}

		/// <summary>
		/// Row-major product of a row1 × col1 matrix and a col1 × col2 matrix into a new array of
		/// row1 * col2 entries.
		/// </summary>
		public static void MatrixMultiply(double[] inMatrix1, int row1, int col1, double[] inMatrix2, int col2, ref double[] outMatrix)
		{
			outMatrix = new double[row1 * col2];
			for (int i = 0; i < row1; i++)
			{
				for (int j = 0; j < col2; j++)
				{
					outMatrix[col2 * i + j] = 0.0;
					for (int k = 0; k < col1; k++)
					{
						outMatrix[col2 * i + j] += inMatrix1[col1 * i + k] * inMatrix2[col2 * k + j];
					}
				}
			}
		}

		/// <summary>
		/// Unit-quaternion-to-rotation formula with x2 = 2qx and so on; the 1 - (...) diagonal
		/// terms assume norm 1, so a quaternion failing QuaternionValidation yields a rotation part
		/// that is not orthonormal. Position goes to entries 3, 7 and 11.
		/// </summary>
		public static void QuaternionToXForm(double[] inPointQuaternion, ref double[] outXForm)
		{
			double px = inPointQuaternion[0];
			double py = inPointQuaternion[1];
			double pz = inPointQuaternion[2];
			double qw = inPointQuaternion[3];
			double qx = inPointQuaternion[4];
			double qy = inPointQuaternion[5];
			double qz = inPointQuaternion[6];
			double x2 = qx + qx;
			double y2 = qy + qy;
			double z2 = qz + qz;
			double xx = qx * x2;
			double xy = qx * y2;
			double xz = qx * z2;
			double yy = qy * y2;
			double yz = qy * z2;
			double zz = qz * z2;
			double wx = qw * x2;
			double wy = qw * y2;
			double wz = qw * z2;
			outXForm = new double[16];
			outXForm[0] = 1.0 - (yy + zz);
			outXForm[1] = xy - wz;
			outXForm[2] = xz + wy;
			outXForm[3] = px;
			outXForm[4] = xy + wz;
			outXForm[5] = 1.0 - (xx + zz);
			outXForm[6] = yz - wx;
			outXForm[7] = py;
			outXForm[8] = xz - wy;
			outXForm[9] = yz + wx;
			outXForm[10] = 1.0 - (xx + yy);
			outXForm[11] = pz;
			outXForm[12] = 0.0;
			outXForm[13] = 0.0;
			outXForm[14] = 0.0;
			outXForm[15] = 1.0;
		}

		public static void QuaternionToRPY(double[] inPointQuaternion, ref double[] outPointRPY)
		{
			double qw = inPointQuaternion[3];
			double qx = inPointQuaternion[4];
			double qy = inPointQuaternion[5];
			double qz = inPointQuaternion[6];
			double[,] rotation = new double[3, 3];
			rotation[0, 0] = qw * qw + qx * qx - qy * qy - qz * qz;
			rotation[0, 1] = 2.0 * qx * qy - 2.0 * qw * qz;
			rotation[0, 2] = 2.0 * qx * qz + 2.0 * qw * qy;
			rotation[1, 0] = 2.0 * qx * qy + 2.0 * qw * qz;
			rotation[1, 1] = qw * qw - qx * qx + qy * qy - qz * qz;
			rotation[1, 2] = 2.0 * qy * qz - 2.0 * qw * qx;
			rotation[2, 0] = 2.0 * qx * qz - 2.0 * qw * qy;
			rotation[2, 1] = 2.0 * qy * qz + 2.0 * qw * qx;
			rotation[2, 2] = qw * qw - qx * qx - qy * qy + qz * qz;
			// The second atan2 argument is never negative, so pitch stays within -90 to 90
			// degrees.
			double pitch = System.Math.Atan2(0.0 - rotation[2, 0], System.Math.Sqrt(rotation[0, 0] * rotation[0, 0] + rotation[1, 0] * rotation[1, 0]));
			// Degree conversions use this literal, the same one RPYToQuaternion uses, so round
			// trips agree.
			double pi = 3.1415926;
			double tolerance = 0.0005;
			double yaw;
			double roll;
			// Within 0.0005 degrees of ±90 pitch, roll and yaw cannot be separated: yaw is fixed
			// at 0, pitch is snapped exactly, and the remaining rotation goes into roll, with its
			// sign flipped at -90.
			if (pitch * 180.0 / pi < 90.0 + tolerance & pitch * 180.0 / pi > 90.0 - tolerance)
			{
				yaw = 0.0;
				pitch = pi / 2.0;
				roll = System.Math.Atan2(rotation[0, 1], rotation[1, 1]);
			}
			else if (pitch * 180.0 / pi > -90.0 - tolerance & pitch * 180.0 / pi < -90.0 + tolerance)
			{
				yaw = 0.0;
				pitch = (0.0 - pi) / 2.0;
				roll = 0.0 - System.Math.Atan2(rotation[0, 1], rotation[1, 1]);
			}
			else
			{
				// General case in Z-Y-X order: yaw about z from the first column, roll about x
				// from the last row.
				yaw = System.Math.Atan2(rotation[1, 0], rotation[0, 0]);
				roll = System.Math.Atan2(rotation[2, 1], rotation[2, 2]);
			}
			outPointRPY = new double[6];
			outPointRPY[0] = inPointQuaternion[0];
			outPointRPY[1] = inPointQuaternion[1];
			outPointRPY[2] = inPointQuaternion[2];
			outPointRPY[3] = roll * 180.0 / pi;
			outPointRPY[4] = pitch * 180.0 / pi;
			outPointRPY[5] = yaw * 180.0 / pi;
			// Entries below 1e-5 in magnitude, position included, become exactly 0, removing
			// round-off noise such as -0.0000001 degrees.
			for (int i = 0; i < 6; i++)
			{
				if (System.Math.Abs(outPointRPY[i]) < 1E-05)
				{
					outPointRPY[i] = 0.0;
				}
			}
		}

		/// <summary>
		/// Inverse of QuaternionToRPY: each angle is halved and converted to radians, then combined
		/// as yaw × pitch × roll (about z, y, x). Example: all angles 0 give w = 1 and x = y = z =
		/// 0; position is copied unchanged.
		/// </summary>
		public static void RPYToQuaternion(double[] inPointRPY, ref double[] outPointQuaternion)
		{
			double[] quaternion = new double[4];
			double pi = 3.1415926;
			double roll = inPointRPY[3];
			double pitch = inPointRPY[4];
			double yaw = inPointRPY[5];
			double cosRoll = System.Math.Cos(roll / 2.0 * pi / 180.0);
			double cosPitch = System.Math.Cos(pitch / 2.0 * pi / 180.0);
			double cosYaw = System.Math.Cos(yaw / 2.0 * pi / 180.0);
			double sinRoll = System.Math.Sin(roll / 2.0 * pi / 180.0);
			double sinPitch = System.Math.Sin(pitch / 2.0 * pi / 180.0);
			double sinYaw = System.Math.Sin(yaw / 2.0 * pi / 180.0);
			quaternion[0] = cosRoll * cosPitch * cosYaw + sinRoll * sinPitch * sinYaw;
			quaternion[1] = sinRoll * cosPitch * cosYaw - cosRoll * sinPitch * sinYaw;
			quaternion[2] = cosRoll * sinPitch * cosYaw + sinRoll * cosPitch * sinYaw;
			quaternion[3] = cosRoll * cosPitch * sinYaw - sinRoll * sinPitch * cosYaw;
			outPointQuaternion = new double[7];
			outPointQuaternion[0] = inPointRPY[0];
			outPointQuaternion[1] = inPointRPY[1];
			outPointQuaternion[2] = inPointRPY[2];
			outPointQuaternion[3] = quaternion[0];
			outPointQuaternion[4] = quaternion[1];
			outPointQuaternion[5] = quaternion[2];
			outPointQuaternion[6] = quaternion[3];
		}

		public static void RPYToXForm(double[] inPointRPY, ref double[] outXForm)
		{
			double[] inPointQuaternion = null;
			BasicMath.RPYToQuaternion(inPointRPY, ref inPointQuaternion);
			BasicMath.QuaternionToXForm(inPointQuaternion, ref outXForm);
		}

		/// <summary>
		/// Returns the position plus the rotation's third column (entries 2, 6, 10), the frame's z
		/// axis in base coordinates; zero angles give (0, 0, 1).
		/// </summary>
		public static void RPYToIJK(double[] inPointRPY, ref double[] outPointIJK)
		{
			double[] inXForm = null;
			BasicMath.RPYToXForm(inPointRPY, ref inXForm);
			outPointIJK = new double[6];
			outPointIJK[0] = inXForm[3];
			outPointIJK[1] = inXForm[7];
			outPointIJK[2] = inXForm[11];
			outPointIJK[3] = inXForm[2];
			outPointIJK[4] = inXForm[6];
			outPointIJK[5] = inXForm[10];
		}

		/// <summary>
		/// Right-multiplies the pose by an elementary rotation about x, y or z (iAxis 0, 1, 2), so
		/// the turn is about the pose's own axis, then converts back to RPY. Any other iAxis leaves
		/// the identity, returning the input pose after a conversion round trip.
		/// </summary>
		public static void RPYRotate(double[] inPointRPY, int iAxis, bool bAbsolute, float fDegree, ref double[] outPointRPY)
		{
			double[] inXForm = null;
			double[] xForm = null;
			double[] inXForm2 = null;
			BasicMath.XFormMakeIdentity(ref xForm);
			BasicMath.RPYToXForm(inPointRPY, ref inXForm);
			// Radians are computed in single precision.
			float radians = fDegree * 3.1415925f / 180f;
			switch (iAxis)
			{
			case 0:
				xForm[5] = System.Math.Cos((double)radians);
				xForm[6] = -System.Math.Sin((double)radians);
				xForm[9] = System.Math.Sin((double)radians);
				xForm[10] = System.Math.Cos((double)radians);
				break;
			case 1:
				xForm[0] = System.Math.Cos((double)radians);
				xForm[2] = System.Math.Sin((double)radians);
				xForm[8] = -System.Math.Sin((double)radians);
				xForm[10] = System.Math.Cos((double)radians);
				break;
			case 2:
				xForm[0] = System.Math.Cos((double)radians);
				xForm[1] = -System.Math.Sin((double)radians);
				xForm[4] = System.Math.Sin((double)radians);
				xForm[5] = System.Math.Cos((double)radians);
				break;
			}
			BasicMath.XFormMultiply(inXForm, xForm, ref inXForm2);
			BasicMath.XFormToRPY(inXForm2, ref outPointRPY);
		}

		/// <summary>
		/// Builds an orthonormal frame with x along the direction, z along the normal and y = z ×
		/// x, then converts it to RPY. The normal is kept exactly; the direction loses its
		/// component along the normal. If either vector is zero or the two are parallel, a length
		/// is 0 and the divisions produce NaN.
		/// </summary>
		public static void IJKToRPY(double[] inPosition, double[] vDirection, double[] vNormal, ref double[] outPointRPY)
		{
			double dirX = vDirection[0];
			double dirY = vDirection[1];
			double dirZ = vDirection[2];
			double length = System.Math.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
			dirX /= length;
			dirY /= length;
			dirZ /= length;
			double normX = vNormal[0];
			double normY = vNormal[1];
			double normZ = vNormal[2];
			length = System.Math.Sqrt(normX * normX + normY * normY + normZ * normZ);
			normX /= length;
			normY /= length;
			normZ /= length;
			double sideX = normY * dirZ - normZ * dirY;
			double sideY = normZ * dirX - normX * dirZ;
			double sideZ = normX * dirY - normY * dirX;
			length = System.Math.Sqrt(sideX * sideX + sideY * sideY + sideZ * sideZ);
			sideX /= length;
			sideY /= length;
			sideZ /= length;
			// Recomputed as side × normal so the three axes are mutually perpendicular and
			// right-handed. Example: direction (1, 0, 0) with normal (0, 0, 1) gives side (0, 1,
			// 0), the identity rotation and all-zero angles.
			dirX = sideY * normZ - sideZ * normY;
			dirY = sideZ * normX - sideX * normZ;
			dirZ = sideX * normY - sideY * normX;
			length = System.Math.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
			dirX /= length;
			dirY /= length;
			dirZ /= length;
			double[] inXForm = new double[16];
			inXForm[0] = dirX;
			inXForm[1] = sideX;
			inXForm[2] = normX;
			inXForm[3] = inPosition[0];
			inXForm[4] = dirY;
			inXForm[5] = sideY;
			inXForm[6] = normY;
			inXForm[7] = inPosition[1];
			inXForm[8] = dirZ;
			inXForm[9] = sideZ;
			inXForm[10] = normZ;
			inXForm[11] = inPosition[2];
			inXForm[12] = 0.0;
			inXForm[13] = 0.0;
			inXForm[14] = 0.0;
			inXForm[15] = 1.0;
			BasicMath.XFormToRPY(inXForm, ref outPointRPY);
		}

		/// <summary>
		/// Uses a fixed direction (1, 0, 0) at the origin, so only the normal (i, j, k) sets the
		/// angles; a normal parallel to x gives NaN.
		/// </summary>
		public static void IJKToRPY(double i, double j, double k, ref double roll, ref double pitch, ref double yaw)
		{
			double[] inPosition = new double[]
			{
				0.0,
				0.0,
				0.0
			};
			double[] vDirection = new double[]
			{
				1.0,
				0.0,
				0.0
			};
			double[] vNormal = new double[]
			{
				i,
				j,
				k
			};
			double[] result = null;
			BasicMath.IJKToRPY(inPosition, vDirection, vNormal, ref result);
			roll = result[3];
			pitch = result[4];
			yaw = result[5];
		}

		/// <summary>
		/// Runs once before the class is first used, filling the shared identity and zero arrays.
		/// </summary>
		static BasicMath()
		{
			double[] identity = new double[16];
			identity[0] = 1.0;
			identity[5] = 1.0;
			identity[10] = 1.0;
			identity[15] = 1.0;
			BasicMath.XFormIdentity = identity;
			BasicMath.XFormZero = new double[16];
		}
	}
}
