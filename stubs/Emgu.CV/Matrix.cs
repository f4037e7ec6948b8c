// Stand-in for the Emgu CV image library: a matrix of values, one channel.
namespace Emgu.CV
{
	public class Matrix<TDepth> : UnmanagedObject where TDepth : new()
	{
		public Matrix(TDepth[,] data)
		{
			Data = data;
		}

		public Matrix(TDepth[] data)
		{
			Data = new TDepth[data.Length, 1];
			for(int i = 0; i < data.Length; i++)
				Data[i, 0] = data[i];
		}

		public TDepth[,] Data { get; private set; }
	}
}
