/*
 * Keeps a rotary external-axis angle continuous across a sequence of values. Each call to
 * AdjustAngle folds the raw angle into about 0 to 360 and compares its quadrant with the previous
 * one to count whole turns. It adds those turns back and then keeps the step from the previous
 * output within 180 degrees. The three public fields carry this state between calls, so values
 * must go through one instance in path order.
 */
namespace DRAVEVIO.Robotics.Process.Machining
{
    public class AngleContinuityInOperation
    {
        /// <summary>
        /// Truncates to an integer, takes the remainder mod 360 and maps each 90-degree band to 1
        /// to 4. For example, 275.9 becomes 275, then 275 / 90 = 3, plus 1 gives 4. Exactly 360
        /// gives 1. A negative input can give less than 1, e.g. -100 gives 0.
        /// </summary>
        private int GetAngleQuadrant(double angle)
        {
            return ((int)angle % 360) / 90 + 1;
        }

        public double _oldExAngle;
        public int _oldQuadrant = -1;
        public int _oldNumOfTurn;

        /// <summary>
        /// Seeds the state from the starting angle. The turn count truncates toward zero, so 725
        /// gives 2 turns and quadrant 1.
        /// </summary>
        public AngleContinuityInOperation(double oldExAngle)
        {
            _oldExAngle = oldExAngle;
            _oldQuadrant = GetAngleQuadrant(_oldExAngle);
            _oldNumOfTurn = (int)(_oldExAngle / 360);
        }

        /// <summary>
        /// 连续角度的计算
        /// </summary>
        public double AdjustAngle(double dExAngle)
        {
            // Values whose integer part is 360 (360.0 up to just below 361) are pulled back one
            // turn here, because the loop below only handles values strictly above 360.
            if ((int)dExAngle == 360)
            {
                dExAngle = dExAngle - 360;
            }

            int curQuadrant;
            /* 弧度跳变处理 */
            int rbIndex = 0;
            // Raises negative angles by whole turns until they are non-negative, e.g. -30 becomes
            // 330.
            while (dExAngle < 0)
            {
                dExAngle += 360;
                rbIndex++;
            }

            /* 弧度跳变处理 */
            int rbIndex360 = 0;
            while (dExAngle > 360)
            {
                dExAngle -= 360;
                rbIndex360++;
            }

            curQuadrant = GetAngleQuadrant(dExAngle);
            // When the stored quadrant is -1, no turn offset is added and the value stays folded.
            if (_oldQuadrant != -1)
            {              
                //处理角度象限突变问题
                if (_oldQuadrant == 4 && curQuadrant == 1)
                {
                    _oldNumOfTurn++;
                    dExAngle += _oldNumOfTurn * 360;
                }
                else if (_oldQuadrant == 1 && curQuadrant == 4)
                {
                    _oldNumOfTurn--;
                    dExAngle += _oldNumOfTurn * 360;
                }
                else
                {
                    dExAngle += _oldNumOfTurn * 360;
                }
            }

            //处理机器人旋转突变问题(变化后角度和变化前角度的差不超过180)
            if ((dExAngle - _oldExAngle) > 180)
            {
                dExAngle -= 360;
            }
            else if ((dExAngle - _oldExAngle) < -180)
            {
                dExAngle += 360;
            }

            // Stores the folded angle's quadrant but the fully adjusted output, so the next call
            // compares quadrants in 0 to 360 terms and measures the jump against the real previous
            // value.
            _oldQuadrant = curQuadrant;
            _oldExAngle = dExAngle;

            return dExAngle;
        }
    }
}
