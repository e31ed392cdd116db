using System.Data.SqlClient;
namespace DAC
{
	/// <summary>
	/// Base of the data access classes: the caller's connection and one command that all methods of
	/// an object share.
	/// </summary>
	public abstract class DataAccessContainer
	{
		protected SqlConnection cnn;
		protected SqlCommand cmd = new SqlCommand();
		private string xTableName = string.Empty;
		private bool xAutoIncrement = false;
		public string TableName
		{
			get{return xTableName;}
			set{xTableName = value;}
		}
		public bool AutoIncrement
		{
			get{return xAutoIncrement;}
			set{xAutoIncrement = value;}
		}
		/// <summary>
		/// The caller opens this connection and hands it in; the classes never open or close it.
		/// </summary>
		public SqlConnection Connection
		{
			get{return cnn;}
			set{cnn = value;}
		}
		public abstract bool Add();
		public abstract bool Edit();
		public abstract bool Delete();
		public abstract bool Read();
	}
}
