/*
 * Replaces each circular move in a robot path that the kinematics check reports as passing a
 * singularity with two linear moves, first to the circle's Target1 and then to its Target2, and
 * returns how many circles were split. The check needs the previous move's end as its start point,
 * so the loop carries it along: Target2 for circular nodes, Target1 for all others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Process.Motion;
using DRAVEVIO.Robotics.Controllers;
using System.Diagnostics;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class MotionOptimize
    {
        /// <summary>
        /// 修正circle计算时，会出现不可达的问题
        /// </summary>
        /// <param name="robotPath"></param>
        /// <returns></returns>
        public static int CorrectCircleUncertain(List<RobotInstructionNode> robotPath)
        {           
            int correctNum = 0;

            // An empty list returns 0 untouched; the list is otherwise edited in place, and the
            // first node is never checked itself, it only seeds the start point for node 1.
            if(robotPath.Count < 1)
            {
                return correctNum;
            }
            RobotTarget lastTarget;
            if (robotPath[0].MotionType == MoveType.Circular)
            {
                lastTarget = robotPath[0].Target2;
            }
            else
            {
                lastTarget = robotPath[0].Target1;
            }

            for (int i = 1; i < robotPath.Count; i++)
            {
                RobotInstructionNode node = robotPath[i];

                if (node.MotionType == MoveType.Circular)
                {
                    MotionErrorType errorCode = Kin.CheckMoveCircle(lastTarget.Mat, node.Target1.Mat, node.Target2.Mat);                
                    if (errorCode == MotionErrorType.SingularityOnRoute)
                    {
                        correctNum++;

                        // modify node from circle to linear.
                        RobotInstructionNode firstNode = new RobotInstructionNode();
                        // Both halves copy every other field of the circle node; this first half
                        // keeps Target1 as its end point.
                        node.CopyTo(firstNode);                       
                        firstNode.MotionType = MoveType.Linear;                       
                        firstNode.Target2 = null;
                        robotPath[i] = firstNode;

                        // insert segmented linear node.
                        RobotInstructionNode secondNode = new RobotInstructionNode();
                        node.CopyTo(secondNode);
                        secondNode.MotionType = MoveType.Linear;
                        secondNode.Target1 = node.Target2;
                        secondNode.Target2 = null;
                        
                        // Skipping the inserted node keeps it from being checked as a move of its
                        // own; lastTarget then becomes node.Target2, which is exactly that
                        // inserted node's end point.
                        robotPath.Insert(i + 1, secondNode);
                        i++;
                    }

                    lastTarget = node.Target2;
                }
                else
                {
                    lastTarget = node.Target1;
                }
            }

            return correctNum;
        }
    }
}
