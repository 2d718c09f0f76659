/*
 * Steps a robot through a list of simulation targets. For each target it solves inverse
 * kinematics, moves the robot and external axes into that pose, checks for collisions, and records
 * error flags on the target's edit point. Setpath fills Data from path procedures. Start loads the
 * station collision set, reapplies RunSpeed so the speed settings fit the current point count, and
 * starts a WinForms timer. The first tick of that timer stops it and runs the whole loop on the UI
 * thread, calling Application.DoEvents so that Pause and Stop can set a cancellation flag while
 * the loop runs. Each joint solution is picked close to the previously solved joints, so targets
 * must be solved in order.
 */
namespace DRAVEVIO.Robotics.Process.Simulation
{
	using DRAVEVIO.Robotics.Process.Motion;
	using DRAVEVIO.Robotics.RobotStudio.Stations;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	public class QuickSimulator : CAMSimulator
	{
		/// <summary>
		/// Configuration passed to GetIKSolutionInConfig for every target; Setconfig replaces it
		/// with a copy.
		/// </summary>
		private int[] _config = new int[3];

		/// <summary>
		/// The last six solved joints. Each new solution is chosen close to these and then copied
		/// in. Cleardata resets them to zeros.
		/// </summary>
		private double[] _prevJoints;

		private RobotCollisionDetector _rcd;

		/// <summary>
		/// True only when both groups of the collision set have members; it is set by the
		/// CollisionSet setter.
		/// </summary>
		private bool _collisionCheck;

		private Timer _asyncTimer;

		/// <summary>
		/// Number of targets checked since the last redraw, compared against _pointsPerFrame.
		/// </summary>
		private int _points;

		/// <summary>
		/// Index of the first point not yet passed to OnUpdate, so each redraw covers the span from
		/// here to the current index.
		/// </summary>
		private int _drawnPointOffset;

		/// <summary>
		/// Set by Pause and Stop and read by the loop after each possible DoEvents call;
		/// RunSimulation resets it at the start of each run.
		/// </summary>
		private bool _cancellationPending;

		private bool _exAxisExists;

		private SimOperationData _data;

		private Mechanism _mech;

		private RsMechanicalUnit[] _exAxisList;

		private CollisionSet _cs;

		/// <summary>
		/// DoEvents runs only when CurrentIndex is a multiple of this value.
		/// </summary>
		private int _pointsPerDoEvents = 1;

		private int _pointsPerFrame = 1;

		/// <summary>
		/// Sleep after each redraw, in milliseconds; any value of zero or less means no sleep.
		/// </summary>
		private int _waitMillsPerFrame = -1;

		private int _runspeed = 2;

		private Kin _Kin;

		private List<SimPathProcedure> _paths;

		private bool _isCollisionStop = false;

		public QuickSimulator()
		{
			this._prevJoints = new double[6];
			this.SetMaxIpoDist(0.02, 0.02);
		}

		public SimOperationData Data
		{
			get
			{
				// Created on first access, so SetMaxIpoDist in the constructor already has
				// somewhere to write.
				if (this._data == null)
				{
					this._data = new SimOperationData();
				}

				return this._data;
			}
		}

		public int RunSpeed
		{
			get => this._runspeed;
			set
			{
				// Below 1000 points every speed redraws after each point, so speed comes from the
				// sleep: speed 2 waits 50 ms per target. A value outside 0 to 4 keeps the previous
				// settings but is still stored.
				if (this.Data.InPoints.Count < 1000)
				{
					switch (value)
					{
						case 0:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = 200;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 1:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = 100;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 2:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = 50;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 3:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = 10;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 4:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = -1;
							// The top speed also widens the maximum interpolation step for
							// position and orientation from 0.02 to 0.1, which means fewer
							// inserted points.
							this.SetMaxIpoDist(0.1, 0.1);
							break;
					}
				}
				else
				{
					// At 1000 points or more, the faster speeds pump messages less often, and
					// above 2000 points they redraw in batches. For example, 2500 points at speed
					// 4 give one DoEvents call per 20 indices and one OnUpdate per 100 targets.
					switch (value)
					{
						case 0:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = 5;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 1:
							this._pointsPerDoEvents = 1;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = -1;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 2:
							this._pointsPerDoEvents = 5;
							this._pointsPerFrame = 1;
							this._waitMillsPerFrame = -1;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 3:
							this._pointsPerDoEvents = 10;
							if (this.Data.InPoints.Count > 2000)
							{
								this._pointsPerFrame = 50;
							}
							else
							{
								this._pointsPerFrame = 1;
							}

							this._waitMillsPerFrame = -1;
							this.SetMaxIpoDist(0.02, 0.02);
							break;
						case 4:
							this._pointsPerDoEvents = 20;
							if (this.Data.InPoints.Count > 2000)
							{
								this._pointsPerFrame = 100;
							}
							else
							{
								this._pointsPerFrame = 1;
							}

							this._waitMillsPerFrame = -1;
							this.SetMaxIpoDist(0.1, 0.1);
							break;
					}
				}

				// The settings depend on the point count at the time they are set, which is why
				// Start assigns RunSpeed to itself again.
				this._runspeed = value;
			}
		}

		public Mechanism robot
		{
			get => this._mech;
			set => this._mech = value;
		}

		public RsMechanicalUnit[] ExAxisList => this._exAxisList;

		public CollisionSet CollisionSet
		{
			get => this._cs;
			set
			{
				this._cs = value;
				// A null set or an empty group turns collision checks off, although the detector
				// can still be built to pose the robot.
				if (this._cs == null ||
					this._cs.FirstGroup.Count == 0 ||
					this._cs.SecondGroup.Count == 0)
				{
					this._collisionCheck = false;
				}
				else
				{
					this._collisionCheck = true;
				}

				// The detector is rebuilt on every assignment once a mechanism is known. Its
				// constructor throws if the mechanism is not a robot or the set has no containing
				// project.
				if (this._mech != null && this._cs != null)
				{
					this._rcd = new RobotCollisionDetector(
						this._mech,
						this._exAxisList,
						this._cs);
				}
			}
		}

		public Kin kin
		{
			get => this._Kin;
			set => this._Kin = value;
		}

		public List<SimPathProcedure> Paths
		{
			get => this._paths;
			set => this._paths = value;
		}

		public bool Trace
		{
			get => this.robot.TraceTCP;
			set
			{
				// Any existing trace is cleared on every assignment, including one that turns
				// tracing on.
				this.robot.ClearTrace();
				this.robot.TraceTCP = value;
			}
		}

		public bool CollisionStop
		{
			get => this._isCollisionStop;
			set => this._isCollisionStop = value;
		}

		public void SetMechanism(
			Mechanism mech,
			RsMechanicalUnit[] exAxisList)
		{
			this._mech = mech;
			this._exAxisList = exAxisList;
			// True when at least one entry in the list is non-null.
			this._exAxisExists = exAxisList.Count(item => item != null) > 0;
			// Assigned through the property so the collision detector is rebuilt with the new
			// mechanism and axes.
			this.CollisionSet = SimulationGlobal.GetStationCollisionSet();
		}

		public void SetMaxIpoDist(double pos, double ori)
		{
			this.Data.MaxDistOri = ori;
			this.Data.MaxDistPos = pos;
		}

		public void Setpath(List<RsPathProcedure> paths)
		{
			// Clears the instructions of the old paths and resets the joint seed before the new
			// paths are loaded.
			this.Cleardata();
			this.Paths = new List<SimPathProcedure>();
			foreach (RsPathProcedure item in paths)
			{
				this.Paths.Add(new SimPathProcedure(item));
			}

			foreach (SimPathProcedure path in this.Paths)
			{
				this.Data.AddInPoints(path);
			}
		}

		public void Setpath(List<SimPathProcedure> paths)
		{
			this.Cleardata();
			this.Paths = paths;
			foreach (SimPathProcedure path in paths)
			{
				this.Data.AddInPoints(path);
			}
		}

		/// <summary>
		/// Rebuilds the input points from the current Paths without resetting _prevJoints.
		/// </summary>
		public void UpdatePaths()
		{
			this.Data.Clear();
			foreach (SimPathProcedure path in this.Paths)
			{
				this.Data.AddInPoints(path);
			}
		}

		public void Cleardata()
		{
			this.Data.Clear();
			if (this._paths != null)
			{
				foreach (SimPathProcedure path in this._paths)
				{
					path.Instructions.Clear();
				}

				this._paths.Clear();
			}

			this.Data.CurrentIndex = 0;
			// With an all-zero seed, the first target picks the solution closest to zero joints.
			this._prevJoints = new double[6];
		}

		public void Setconfig(int[] config)
		{
			// Stored as a copy, so later changes to the caller's array have no effect.
			this._config = config.Clone() as int[];
		}

		/// <summary>
		/// Poses the robot at a single target, solving it first if needed, without checking
		/// collisions or changing error flags.
		/// </summary>
		public void JumpTo(SimTarget point)
		{
			if (point.Joints == null)
			{
				this.UpdateSolution(this._Kin, point);
			}

			if (point.ExAngles == null)
			{
				this.UpdataExterAngles(point);
			}

			if (point.ErrorType != MotionErrorType.OutOfReach &&
				point.ErrorType != MotionErrorType.OutOfWorkspaceMovel &&
				point.ErrorType != MotionErrorType.OutOfWorkspaceRule)
			{
				if (this._rcd != null)
				{
					if (point.Joints[0] > -9e8)
					{
						this._rcd.JumpTo(
							point.Joints,
							point.ExAngles);
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when a collision is found while CollisionStop is set; every other
		/// outcome lets the loop continue.
		/// </summary>
		private bool CheckTarget(int index)
		{
			bool isContin = true;
			SimTarget simPoint = this.Data.InPoints[index];
			if (simPoint.Joints == null)
			{
				this.UpdateSolution(this._Kin, simPoint);
			}

			if (simPoint.ExAngles == null)
			{
				this.UpdataExterAngles(simPoint);
			}

			if (simPoint.EditPoint.mError == ErrorType.NotReady)
			{
				simPoint.EditPoint.mError = ErrorType.None;
			}

			simPoint.EditPoint.IsReady = true;

			// Old collision flags are cleared only the first time a point is reached in a run;
			// RunSimulation resets IsChecked on the shown points afterwards.
			if (!simPoint.EditPoint.IsChecked)
			{
				simPoint.EditPoint.IsChecked = true;
				if ((simPoint.EditPoint.mError & ErrorType.Collision) == ErrorType.Collision)
				{
					simPoint.EditPoint.mError &= ~ErrorType.Collision;
				}

				if ((simPoint.EditPoint.mError & ErrorType.InterCollision) == ErrorType.InterCollision)
				{
					simPoint.EditPoint.mError &= ~ErrorType.InterCollision;
				}
			}

			// Check for error points
			if (simPoint.ErrorType != MotionErrorType.OutOfReach &&
				simPoint.ErrorType != MotionErrorType.OutOfWorkspaceMovel &&
				simPoint.ErrorType != MotionErrorType.OutOfWorkspaceRule)
			{
				// Do collision detection
				if (this._rcd != null)
				{
					if (simPoint.Joints[0] > -9e8)
					{
						this._rcd.JumpTo(
							simPoint.Joints,
							simPoint.ExAngles);

						if (this._collisionCheck && this._rcd.Check())
						{
							// Collisions on inserted intermediate points get a separate flag from
							// collisions on the targets themselves.
							if (simPoint.IsInterpolated)
							{
								simPoint.EditPoint.mError |= ErrorType.InterCollision;
							}
							else
							{
								simPoint.EditPoint.mError |= ErrorType.Collision;
							}

							if (this.CollisionStop)
							{
								isContin = false;
							}
						}
					}
				}
			}

			// The motion error is added to the flags, keeping any collision flags already set.
			if (simPoint.ErrorType != MotionErrorType.None)
			{
				simPoint.EditPoint.mError |= SimulationGlobal.ErrorTrans(
					simPoint.ErrorType,
					simPoint.IsInterpolated);
			}

			return isContin;
		}

		private void UpdataExterAngles(SimTarget point)
		{
			point.ExAngles = point.EditPoint.ExAngles;
			point.ExFlags = point.EditPoint.ExFlags;
		}

		/// <summary>
		/// Gives an edit point zeroed arrays of six external angles and flags.
		/// </summary>
		private void UpdataExterAngles(EditPoint point)
		{
			point.ExAngles = new double[6];
			point.ExFlags = new bool[6];
		}

		/// <summary>
		/// The first call solves in the fixed configuration; the second picks the joints closest to
		/// _prevJoints and sets ErrorType. If the first call fails, _prevJoints is left unchanged,
		/// so the next target is compared with the last good solution.
		/// </summary>
		private void UpdateSolution(Kin kin, SimTarget point)
		{
			MotionErrorType singleType;
			string solutionNote;
			double[] rightSolution, closeToThis;
			singleType = kin.GetIKSolutionInConfig(
				point.CurrMatrix,
				this._config,
				out rightSolution,
				out solutionNote);

			if (singleType == MotionErrorType.None)
			{
				point.Joints = new double[6];
				singleType = kin.GetJointsClose2Prev(
					rightSolution,
					this._prevJoints,
					out closeToThis,
					out solutionNote);

				point.ErrorType = singleType;
				for (int i = 0; i < 6; i++)
				{
					point.Joints[i] = closeToThis[i];
				}

				// Only real targets, and only the first time, store their joints on the edit
				// point; both then refer to the same array.
				if (point.EditPoint.Joints == null && !point.IsInterpolated)
				{
					point.EditPoint.Joints = point.Joints;
				}

				for (int i = 0; i < 6; i++)
				{
					this._prevJoints[i] = closeToThis[i];
				}
			}
			else
			{
				point.ErrorType = singleType;
			}
		}

		/// <summary>
		/// Same as the SimTarget version, but it uses MatInWobj0 and overwrites mError instead of
		/// adding to it.
		/// </summary>
		private void UpdateSolution(Kin kin, EditPoint point)
		{
			MotionErrorType singleType;
			string solutionNote;
			double[] rightSolution, closeToThis;
			singleType = kin.GetIKSolutionInConfig(
				point.MatInWobj0,
				this._config,
				out rightSolution,
				out solutionNote);

			if (singleType == MotionErrorType.None)
			{
				point.Joints = new double[6];
				singleType = kin.GetJointsClose2Prev(
					rightSolution,
					this._prevJoints,
					out closeToThis,
					out solutionNote);

				point.mError = SimulationGlobal.ErrorTrans(singleType, false);

				for (int i = 0; i < 6; i++)
				{
					point.Joints[i] = closeToThis[i];
				}

				for (int i = 0; i < 6; i++)
				{
					this._prevJoints[i] = closeToThis[i];
				}
			}
			else
			{
				point.mError = SimulationGlobal.ErrorTrans(singleType, false);
			}
		}

		private void UpdateView(int currentIndex)
		{
			if (this.OnUpdate != null)
			{
				this.OnUpdate(
					this.Data.InPoints[this._drawnPointOffset].EditPoint,
					this.Data.InPoints[currentIndex].EditPoint);
				// After the last point, the next span starts again at 0.
				if (currentIndex + 1 < this.Data.InPoints.Count)
				{
					this._drawnPointOffset = currentIndex + 1;
				}
				else
				{
					this._drawnPointOffset = 0;
				}
			}
		}

		private void RunSimulation(
			object obj,
			EventArgs args)
		{
			(obj as Timer).Stop();
			this._cancellationPending = false;
			this._points = 0;
			// Drawing starts where this run starts, so a resumed run redraws from the target where
			// it stopped.
			this._drawnPointOffset = this.Data.CurrentIndex;

			while (this.Data.CurrentIndex < this.Data.InPoints.Count)
			{
				// With 5 points per call, DoEvents runs at indices 0, 5, 10 and so on.
				if (this.Data.CurrentIndex % this._pointsPerDoEvents == 0)
				{
					Application.DoEvents();
				}

				if (this._cancellationPending)
				{
					break;
				}

				// The points on the way to this target are inserted before it, once, so they are
				// checked first.
				this.Data.Interpolate(this.Data.CurrentIndex);

				// On a collision stop the index is not advanced, so Resume starts again with the
				// colliding target.
				if (!this.CheckTarget(this.Data.CurrentIndex))
				{
					break;
				}

				this._points++;

				// With 50 points per frame, OnUpdate runs after the 50th, 100th and so on of this
				// run's targets.
				if (this._points == this._pointsPerFrame)
				{
					this._points = 0;
					this.UpdateView(this.Data.CurrentIndex);

					if (this._waitMillsPerFrame > 0)
					{
						System.Threading.Thread.Sleep(this._waitMillsPerFrame);
					}
				}

				this.Data.CurrentIndex++;
			}

			// A finished run draws the last span, rewinds to the first target and marks the
			// simulation Completed.
			if (this.Data.CurrentIndex >= this.Data.InPoints.Count)
			{
				this.UpdateView(this.Data.InPoints.Count - 1);
				this.Data.CurrentIndex = 0;
				this.State = SimulationState.Completed;
			}
			else
			{
				// A paused or stopped run draws up to the current target and keeps that index.
				this.UpdateView(this.Data.CurrentIndex);
			}

			if (this._cancellationPending)
			{
				if (this.State == SimulationState.Completed)
				{
					this.Data.CurrentIndex = 0;
				}
			}

			// Resetting IsChecked lets the next run clear old collision flags again.
			foreach (EditPoint point in this.Data.ShowPoints)
			{
				point.IsChecked = false;
			}

			// After a rewind, only the first point is redrawn.
			if (this.Data.CurrentIndex == 0)
			{
				if (this.OnUpdate != null)
				{
					this.OnUpdate(
						this.Data.InPoints[0].EditPoint,
						this.Data.InPoints[0].EditPoint);
					this._drawnPointOffset = 0;
				}
			}

			if (this.OnStop != null)
			{
				this.OnStop();
			}
		}

		/// <summary>
		/// The timer and its handler are set up once. Because each tick stops the timer, every
		/// Start or Resume runs the loop once.
		/// </summary>
		private void StartTimerRunSimulation()
		{
			if (this._asyncTimer == null)
			{
				this._asyncTimer = new Timer();
				this._asyncTimer.Interval = 10;
				this._asyncTimer.Tick += this.RunSimulation;
			}

			this._asyncTimer.Start();
		}

		public override bool Start()
		{
			// With no points, returns false without calling base.Start.
			if (this.Data.InPoints.Count == 0)
			{
				return false;
			}

			base.Start();

			this.CollisionSet = SimulationGlobal.GetStationCollisionSet();
			this.RunSpeed = this.RunSpeed;
			this.StartTimerRunSimulation();
			return true;
		}

		public override void Pause()
		{
			base.Pause();
			// This only sets the flag; the loop notices it at its next check.
			this._cancellationPending = true;
		}

		public override void Resume()
		{
			base.Resume();
			this.StartTimerRunSimulation();
		}

		public override void Stop()
		{
			// When paused, the loop has already ended, so a stop keeps the current index.
			if (this.State == SimulationState.Paused)
			{
				base.Stop();
				this._cancellationPending = true;
			}
			else
			{
				base.Stop();
				// A stop while running ends the run, rewinds to the first target and redraws only
				// that target.
				this._cancellationPending = true;
				this.Data.CurrentIndex = 0;
				if (this.OnUpdate != null)
				{
					this.OnUpdate(
						this.Data.InPoints[0].EditPoint,
						this.Data.InPoints[0].EditPoint);
					this._drawnPointOffset = 0;
				}
			}
		}
	}
}
