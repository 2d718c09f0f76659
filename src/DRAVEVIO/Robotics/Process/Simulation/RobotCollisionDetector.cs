namespace DRAVEVIO.Robotics.Process.Simulation
{
	using DRAVEVIO.Robotics.RobotStudio.Stations;
	using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
	using System;

	/// <summary>
	/// Provides collision checking of robot and tool
	/// </summary>
	public class RobotCollisionDetector
	{
		private Mechanism _robot;

		private CollisionSet _cs;

		private RsMechanicalUnit[] _externalAxis;

		/// <summary>
		/// Constructs a new RobotCollisionDetector;
		/// "robot" must be a Mechanism object with "MechanismType"
		/// to be MechanismType.Robot
		/// "cs" must be a UserCollisionSet in station
		/// </summary>
		/// <param name="mech">robot mechanism object</param>
		/// <param name="exAxisList">external axis list</param>
		/// <param name="cs">robot workobject pair and external workobject pair</param>
		public RobotCollisionDetector(
			Mechanism mech,
			RsMechanicalUnit[] exAxisList,
			CollisionSet cs)
		{
			if (mech.MechanismType != MechanismType.Robot)
			{
				throw new ArgumentException("RobotCollisionDetector requires a robot as argument!");
			}
			else
			{
				this._robot = mech;
			}

			// Null entries are allowed and leave that slot unused; a null list throws here.
			if (exAxisList.Length > 0)
			{
				foreach (RsMechanicalUnit exAxis in exAxisList)
				{
					if (exAxis != null)
					{
						if (exAxis.Mechanism.MechanismType != MechanismType.ExternalAxis)
						{
							throw new ArgumentException("RobotCollisionDetector requires a externalAxis as argument!");
						}
					}
				}
			}

			this._externalAxis = exAxisList;

			// Test if collision set object is added
			if (cs.ContainingProject == null)
			{
				throw new ArgumentException("RobotCollisionDetector requires a CollisionSet added into station!");
			}
			else
			{
				this._cs = cs;
			}

			// Clears collision marks left in the station by earlier checks.
			CollisionDetector.ResetCollisions(this._cs);
		}

		/// <summary>
		/// <c>true</c> if there are collision sets assigned; Otherwise, <c>false</c>.
		/// </summary>
		public bool HasCollisionSet => this._cs.FirstGroup.Count > 0 && this._cs.SecondGroup.Count > 0;

		/// <summary>
		/// Begin the automatic check of the collision
		/// between the robot workobject and external workobject
		/// in the station tree.
		/// </summary>
		public void StartAutoCheck()
		{
			// Static setting, so it affects every detector, not just this one.
			CollisionDetector.AutoCheck = true;
		}

		public void StartFastCheck()
		{
			CollisionDetector.FastCheck = true;
		}

		public void EndFastCheck()
		{
			CollisionDetector.FastCheck = false;
		}

		/// <summary>
		/// End the automatic check of the collision
		/// between the robot workobject and external workobject
		/// in the station tree.
		/// </summary>
		public void EndAutoCheck()
		{
			CollisionDetector.AutoCheck = false;
		}

		/// <summary>
		/// Let the workobject containing the robot mechanism and external
		/// mechanism move to the according position equals to values in
		/// the parameters.
		/// The graphics are updated after moving.
		/// </summary>
		/// <param name="robotjoints">double array requiring 6 double</param>
		/// <param name="exterjoints">double array requiring 2 double</param>
		public void JumpTo(double[] robotjoints, double[] exterjoints)
		{
			this.RobotJustJumpTo(robotjoints);
			this.ExternalJustJumpTo(exterjoints);
			GraphicControl.UpdateAll();
		}

		/// <summary>
		/// Let the workobject containing the robot mechanism and external
		/// mechanism move to the according position equals to values in
		/// the parameters.
		/// This method will not do a collision check;
		/// Only the members of mechanism will be brought to specific position.
		/// </summary>
		/// <param name="robotjoints">double array requiring 6 double</param>
		/// <param name="exterjoints">double array requiring 2 double</param>
		public void JumpToWithNoPreview(double[] robotjoints, double[] exterjoints)
		{
			this.RobotJustJumpTo(robotjoints);
			this.ExternalJustJumpTo(exterjoints);
		}

		private void RobotJustJumpTo(double[] joints)
		{
			// Only the first six values are used, so longer arrays are accepted and shorter ones
			// throw.
			double[] robotjoints =
			{
				joints[0],
				joints[1],
				joints[2],
				joints[3],
				joints[4],
				joints[5],
			};

			this._robot.SetJointValues(robotjoints, false);
		}

		private void ExternalJustJumpTo(double[] joints)
		{
			// Entries 0 and 1 are always read, so the list needs at least two entries even when
			// one of them is null.
			RsMechanicalUnit exAxis1 = this._externalAxis[0];
			if (exAxis1 != null)
			{
				// Logical axes are numbered from 7, so logical axis 7 reads joints[0] and axis 8
				// reads joints[1].
				int index1 = exAxis1.GetLogicalAxis()[0] - 7;
				double[] joint1 = exAxis1.Mechanism.GetJointValues();
				// Input is in degrees; 90 becomes about 1.5708 radians.
				joint1[0] = joints[index1] * Math.PI / 180; // Only 1 axis in locator
				exAxis1.Mechanism.SetJointValues(joint1, false);
			}

			RsMechanicalUnit exAxis2 = this._externalAxis[1];
			if (exAxis2 != null)
			{
				double[] joint2 = exAxis2.Mechanism.GetJointValues();
				int[] logAxis = exAxis2.GetLogicalAxis();
				for (int jointIndex = 0; jointIndex < Math.Min(joint2.Length, logAxis.Length); jointIndex++)
				{
					int index2 = logAxis[jointIndex] - 7;
					// Input is divided by 1000; 500 becomes 0.5.
					joint2[jointIndex] = joints[index2] / 1000; // m
					exAxis2.Mechanism.SetJointValues(joint2, false);
				}
			}
		}

		/// <summary>
		/// <c>true</c> if collision exist; otherwise <c>false</c>.
		/// </summary>
		/// <returns></returns>
		public bool Check()
		{
			try
			{
				// Stops at the first colliding pair. With no collision every pair is tested, so 3
				// parts against 4 means 12 calls. An exception from any call is reported as a
				// collision.
				foreach (GraphicComponent obj in this._cs.FirstGroup)
				{
					foreach (GraphicComponent obj2 in this._cs.SecondGroup)
					{
						if (CollisionDetector.CheckCollision(obj, obj2, 0.001) == CollisionType.Collision)
						{
							return true;
						}
					}
				}
			}
			catch
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Jump to a new position and check collision.
		/// </summary>
		/// <param name="robotjoints">robot joints</param>
		/// <param name="exterjoints">external axis joints</param>
		/// <returns></returns>
		public bool JumpWithCheck(double[] robotjoints, double[] exterjoints)
		{
			bool collides;
			// With an empty group the mechanisms are not moved at all.
			if (this._cs.FirstGroup.Count > 0 && this._cs.SecondGroup.Count > 0)
			{
				this.JumpTo(robotjoints, exterjoints);

				// Check for a finished collision detection
				collides = this.Check();
			}
			else
			{
				collides = false;
			}

			return collides;
		}

		/// <summary>
		/// Jump to a new position and check collision without preview.
		/// </summary>
		/// <param name="robotjoints">robot joints</param>
		/// <param name="exterjoints">external axis joints</param>
		/// <returns></returns>
		public bool Check(double[] robotjoints, double[] exterjoints)
		{
			bool collides;
			if (this._cs.FirstGroup.Count > 0 && this._cs.SecondGroup.Count > 0)
			{
				// Same as JumpWithCheck but without redrawing the graphics.
				this.JumpToWithNoPreview(robotjoints, exterjoints);

				// Check for a finished collision detection
				collides = this.Check();
			}
			else
			{
				collides = false;
			}

			return collides;
		}

		/// <summary>
		/// Clear collision marks in the tree.
		/// </summary>
		public void Dispose()
		{
			CollisionDetector.ResetCollisions(this._cs);
		}
	}
}
