/*
 * Reads and writes one true/false custom-field value, keyed by a property id and a parent id,
 * through stored procedures run on the cmd and cnn inherited from DataAccessContainer. The caller
 * sets PropertyID and ParentID, and PropertyValue before a write, then calls one method. Each
 * method rebuilds the shared command's parameters from those fields. Read copies the first
 * returned row back into the fields and keeps that row.
 */
using System.Data;
using System.Data.SqlClient;
using DAC;
namespace CustomFields{
	public class DACCustomFieldsValuesBool : DAC.DataAccessContainer{	
		private int xPropertyID = -1;
		private int xParentID = -1;
		/// <summary>
		/// Defaults to false, so a write made before PropertyValue is set stores false.
		/// </summary>
		private bool xPropertyValue = false;
		/// <summary>
		/// Null until a Read finds a row; Add, Edit, Save and Delete do not refresh it, so it can
		/// lag behind the fields.
		/// </summary>
		private DataRow xCustomFieldsValuesBoolRow;
	
		public DACCustomFieldsValuesBool() {
			TableName = "CustomFieldsValuesBool";	
			AutoIncrement = false;
		}
	
		public int PropertyID{
			get {return xPropertyID;}
			set{xPropertyID = value;}
		}
		public int ParentID{
			get {return xParentID;}
			set{xParentID = value;}
		}
		public bool PropertyValue{
			get {return xPropertyValue;}
			set{xPropertyValue = value;}
		}
		public DataRow CustomFieldsValuesBoolRow{
			get{return this.xCustomFieldsValuesBoolRow;}
		}
	
	
		/// <summary>
		/// A SQL error raised by the insert procedure surfaces as a SqlException, not as a false
		/// result.
		/// </summary>
		public override bool Add()		
			{	
				// ExecuteNonQuery below needs cnn to be open already; this method does not open
				// it.
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesBool_INSERT";
				cmd.CommandType = CommandType.StoredProcedure;
				// cmd is shared by all methods here, so the previous call's parameters must be
				// removed before this call's set is added.
				cmd.Parameters.Clear();
				
				//FKProperty
				SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
				lParamFKProperty.Value = this.xPropertyID;
				cmd.Parameters.Add(lParamFKProperty);
	
				//FKParent
				SqlParameter lParamFKParent = new SqlParameter("@FKParent", SqlDbType.Int);
				lParamFKParent.Value = this.xParentID;
				cmd.Parameters.Add(lParamFKParent);
	
				//PropertyValue
				SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Bit);
				lParamPropertyValue.Value = this.xPropertyValue;
				cmd.Parameters.Add(lParamPropertyValue);
	
				int lAffectedRows = cmd.ExecuteNonQuery();
				// If the procedure turns off row counts, ExecuteNonQuery returns -1 and this
				// returns false even when a row was inserted.
				return (lAffectedRows > 0);
			
		}
	
		public override bool Edit()		
			{	
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesBool_UPDATE";
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Clear();
	
				//FKProperty
				SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
				lParamFKProperty.Value = this.xPropertyID;
				cmd.Parameters.Add(lParamFKProperty);
	
				//FKParent
				SqlParameter lParamFKParent = new SqlParameter("@FKParent", SqlDbType.Int);
				lParamFKParent.Value = this.xParentID;
				cmd.Parameters.Add(lParamFKParent);
	
				//PropertyValue
				SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Bit);
				lParamPropertyValue.Value = this.xPropertyValue;
				cmd.Parameters.Add(lParamPropertyValue);
	
				int lAffectedRows = cmd.ExecuteNonQuery();
				return (lAffectedRows > 0);
			
		}
	
		/// <summary>
		/// Sends only the two keys, so the stored value plays no part in choosing what is deleted.
		/// </summary>
		public override bool Delete(){   
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesBool_DELETE";
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Clear();
	
				//FKProperty
				SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
				lParamFKProperty.Value = this.xPropertyID;
				cmd.Parameters.Add(lParamFKProperty);
	
				//FKParent
				SqlParameter lParamFKParent = new SqlParameter("@FKParent", SqlDbType.Int);
				lParamFKParent.Value = this.xParentID;
				cmd.Parameters.Add(lParamFKParent);
	
				int lAffectedRows = cmd.ExecuteNonQuery();
				return (lAffectedRows > 0);
		}
	
		/// <summary>
		/// On a hit, all three fields are overwritten from the first row; with no rows it returns
		/// false and leaves the fields and the stored row unchanged.
		/// </summary>
		public override bool Read(){   
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesBool_SELECT";
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Clear();
	
				//FKProperty
				SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
				lParamFKProperty.Value = this.xPropertyID;
				cmd.Parameters.Add(lParamFKProperty);
	
				//FKParent
				SqlParameter lParamFKParent = new SqlParameter("@FKParent", SqlDbType.Int);
				lParamFKParent.Value = this.xParentID;
				cmd.Parameters.Add(lParamFKParent);
	
				SqlDataAdapter dad = new SqlDataAdapter();		
				dad.SelectCommand = cmd;
				DataTable tbl = new DataTable(TableName);	
				// Fill opens and closes cnn itself when it is closed, unlike the methods that call
				// ExecuteNonQuery.
				dad.Fill(tbl);
				if (tbl.Rows.Count > 0){
					DataRow row = tbl.Rows[0];
					this.xCustomFieldsValuesBoolRow = row;
					// Column names must match the procedure's result: a missing column throws
					// ArgumentException, and a DBNull value makes the cast throw
					// InvalidCastException.
					this.xPropertyID = (int)row["PropertyID"];
					this.xParentID = (int)row["ParentID"];
					this.xPropertyValue = (bool)row["PropertyValue"];
					
					return true;
				}
				return false;
		}
		/// <summary>
		/// Passes only xPropertyID and returns every row the procedure yields as a new table,
		/// leaving the fields and the stored row unchanged.
		/// </summary>
		public DataTable ReadCustomFieldsPropertyCustomFieldsValuesBool() {
	
			cmd.Connection = this.cnn;
			cmd.CommandText = "CustomFieldsValuesBool_CustomFieldsProperty_S";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
	
			//FKProperty
			SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
			lParamFKProperty.Value = this.xPropertyID;
			cmd.Parameters.Add(lParamFKProperty);
	
			SqlDataAdapter dad = new SqlDataAdapter();		
			dad.SelectCommand = cmd;
			DataTable tbl = new DataTable("CustomFieldsProperty_CustomFieldsValuesBool");	
			dad.Fill(tbl);
			return tbl;
		}
		
		
/// <summary>
/// Sends the same three parameters as Add and Edit; whether the save procedure inserts or updates
/// is decided in the database, not here.
/// </summary>
public bool Save(){
	cmd.Connection = this.cnn;   
	cmd.CommandText = "CustomFieldsValuesBool_SAVE";
	cmd.CommandType = CommandType.StoredProcedure;
	cmd.Parameters.Clear();
	
	//FKProperty
	SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
	lParamFKProperty.Value = this.xPropertyID;
	cmd.Parameters.Add(lParamFKProperty);
	
	//FKParent
	SqlParameter lParamFKParent = new SqlParameter("@FKParent", SqlDbType.Int);
	lParamFKParent.Value = this.xParentID;
	cmd.Parameters.Add(lParamFKParent);
	
	//PropertyValue
	SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Bit);
	lParamPropertyValue.Value = this.xPropertyValue;
	cmd.Parameters.Add(lParamPropertyValue);
	
	int lAffectedRows = cmd.ExecuteNonQuery();
	return (lAffectedRows > 0);
}
	}
}
