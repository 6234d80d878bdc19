/*
 * Four IComparer classes order boxed values for non-generic sorts such as ArrayList.Sort. Two
 * order Rectangles, one by Y then X and one by X then Y. The other two order Lines by p1's X or by
 * p1's Y alone, cast to int. Each casts both arguments, so passing any other type throws
 * InvalidCastException.
 */
using System;
using System.Collections;

using System.Drawing;
using DllBasicStruct;

namespace Rect
{
    class ComparerYCoord : IComparer
    {

        #region IComparer 成员

        public int Compare(Object x, Object y)
        {

            Rectangle xr = ((Rectangle)x);
            Rectangle yr = ((Rectangle)y);

            // Rows come first: (30,10) sorts before (5,20), and a tie on Y falls back to X.
            if (xr.Y - yr.Y == 0)
                return xr.X - yr.X;
            else
                return xr.Y - yr.Y;


        }

        #endregion

    }

    class ComparerLineXCoord : IComparer
    {

        #region IComparer 成员

        public int Compare(Object x, Object y)
        {

            Line xr = ((Line)x);
            Line yr = ((Line)y);

            return (int)(xr.p1.X - yr.p1.X);



        }

        #endregion

    }
    class ComparerLineYCoord : IComparer
    {

        #region IComparer 成员

        public int Compare(Object x, Object y)
        {

            Line xr = ((Line)x);
            Line yr = ((Line)y);

            return (int)(xr.p1.Y - yr.p1.Y);



        }

        #endregion

    }

    class ComparerXCoord : IComparer
    {

        #region IComparer 成员

        public int Compare(Object x, Object y)
        {

            Rectangle xr = ((Rectangle)x);
            Rectangle yr = ((Rectangle)y);

            if (xr.X - yr.X == 0)
                return xr.Y - yr.Y;
            else
                return xr.X - yr.X;


        }

        #endregion

    }
        
}
