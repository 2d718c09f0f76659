/*
 * Defines version-step updaters and a manager that runs them when the app's version is newer than
 * its recorded version. Each Updater holds from and to version strings and exposes them as numbers
 * through RAHelper.ParseVersion; subclasses override Update, whose base returns false. The manager
 * collects updaters through Add, picks those whose From is at or above the recorded version, runs
 * them in ascending From order, and stops at the first that returns false.
 */
using System.Linq;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using System;

namespace DRAVEVIO.Robotics.Process.App
{
    /// <summary>
    ///     RobotStudio process App Updater 抽象类
    /// </summary>
    public abstract class Updater
    {
        /// <summary>
        ///     from version
        /// </summary>
        public string FromVersion { get; set; }
        /// <summary>
        /// Parsed again on every read, so a change to FromVersion shows up at once in filtering and
        /// ordering.
        /// </summary>
        public double From { get { return RAHelper.ParseVersion(FromVersion); } }

        /// <summary>
        ///     to version
        /// </summary>
        public string ToVersion { get; set; }
        public double To { get { return RAHelper.ParseVersion(ToVersion); } }

        public Updater(string fromVersion, string toVersion)
        {
            FromVersion = fromVersion;
            ToVersion = toVersion;
        }

        /// <summary>
        ///     Update
        /// </summary>
        public virtual bool Update() { return false; }
    }

    /// <summary>
    ///     RobotStudio process App Updater 管理类
    /// </summary>
    public class UpdaterManager
    {
        private RAApp _app;
        /// <summary>
        ///     Updaters
        /// </summary>
        public List<Updater> Updaters { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public UpdaterManager(RAApp app)
        {
            _app = app;
            Updaters = new List<Updater>();
        }

        /// <summary>
        ///     添加 Updater
        /// </summary>
        public void Add(Updater updater)
        {
            Updaters.Add(updater);
        }

        /// <summary>
        ///     Update
        /// </summary>
        public bool Update()
        {
            bool r = true;

            // 历史记录中，Process 的最高版本
            double recordVersion = RAHelper.ParseVersion(_app.RecordVersion);
            // Runs nothing unless the app version is strictly greater, so an equal or older app
            // leaves the result true.
            if (RAHelper.ParseVersion(_app.Version) > recordVersion)
            {
                RALogger.Debug("Update from {0} to {1}", _app.RecordVersion, _app.Version);
                if (Updaters != null && Updaters.Count > 0)
                {
                    // Only From is compared; if the recorded version parses to 1.2, updaters with
                    // From 1.1, 1.3 and 1.2 run as 1.2, then 1.3.
                    foreach (Updater updater in Updaters.Where(element => element.From >= recordVersion)
                        .OrderBy(element => element.From).ToList())
                    {
                        RALogger.Debug("{0} {1} => {2}", updater.GetType().Name, updater.FromVersion, updater.ToVersion);
                        r = updater.Update();
                        // Later updaters are skipped and this false is returned.
                        if (!r) break;
                    }
                }
            }
            else
            {
                RALogger.Debug("Record Version {0}, App Version {1}", _app.RecordVersion, _app.Version);
            }

            // True when no updater ran or every one that ran succeeded.
            return r;
        }
    }


}
