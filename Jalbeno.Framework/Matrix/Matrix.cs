namespace Jalbeno.Framework.Matrix
{
    /// <summary>A fixed-size grid of values addressed by row and column index.</summary>
    public class Matrix<T>
    {
        private readonly T[,] m_data;

        public Matrix(int numRows, int numColumns)
        {
            m_data = new T[numRows, numColumns];
        }

        public int NumRows => m_data.GetLength(0);

        public int NumColumns => m_data.GetLength(1);

        public T this[int row, int column]
        {
            get => m_data[row, column];
            set => m_data[row, column] = value;
        }
    }
}
