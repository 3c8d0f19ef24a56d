// Stand-in for the vector and matrix library that the networks were written against: only the
// members that the program calls, with the arithmetic handed to MathNet.Numerics.
using System;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;

namespace LinearAlgebraLibrary
{
    /// <summary>
    /// A vector of doubles, all zeros when created.
    /// </summary>
    public class RVector
    {
        private readonly Vector<double> values;

        public RVector(int size)
        {
            values = Vector<double>.Build.Dense(size);
        }

        private RVector(Vector<double> values)
        {
            this.values = values;
        }

        public double this[int i]
        {
            get { return values[i]; }
            set { values[i] = value; }
        }

        public int GetVectorSize
        {
            get { return values.Count; }
        }

        /// <summary>
        /// The row vector times the matrix.
        /// </summary>
        public static RVector operator *(RVector vector, RMatrix matrix)
        {
            return new RVector(vector.values * matrix.values);
        }

        /// <summary>
        /// The values on one line.
        /// </summary>
        public override string ToString()
        {
            return string.Join(" ", values);
        }
    }

    /// <summary>
    /// A matrix of doubles, all zeros when created.
    /// </summary>
    public class RMatrix
    {
        internal readonly Matrix<double> values;

        public RMatrix(int rows, int cols)
        {
            values = Matrix<double>.Build.Dense(rows, cols);
        }

        public double this[int row, int col]
        {
            get { return values[row, col]; }
            set { values[row, col] = value; }
        }

        public int GetnRows
        {
            get { return values.RowCount; }
        }

        public int GetnCols
        {
            get { return values.ColumnCount; }
        }

        /// <summary>
        /// One row a line.
        /// </summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, values.EnumerateRows().Select(row => string.Join(" ", row)));
        }
    }
}
