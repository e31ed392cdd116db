/*
 * Reads and writes one decimal custom-field value, keyed by a property id and a parent id, by
 * running stored procedures on the cmd and cnn from DataAccessContainer. The caller sets the key
 * properties, and PropertyValue before a write, then calls a method. That method clears the shared
 * command and rebuilds its parameters from the fields. Read pulls the first result row back into
 * the fields and keeps it for later access.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DAC;
namespace CustomFields{
	public class DACCustomFieldsValuesDecimal : DAC.DataAccessContainer{	
		private int xPropertyID = -1;
		private int xParentID = -1;
		/// <summary>
		/// -1 is an ordinary decimal, so an unset value is written as -1 and cannot be told apart
		/// from a stored -1.
		/// </summary>
		private decimal xPropertyValue = -1;
		/// <summary>
		/// Null until Read finds a row; Add, Edit, Save and Delete never update it.
		/// </summary>
		private DataRow xCustomFieldsValuesDecimalRow;
	
		public DACCustomFieldsValuesDecimal() {
			TableName = "CustomFieldsValuesDecimal";	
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
		public decimal PropertyValue{
			get {return xPropertyValue;}
			set{xPropertyValue = value;}
		}
		public DataRow CustomFieldsValuesDecimalRow{
			get{return this.xCustomFieldsValuesDecimalRow;}
		}
	
	
		/// <summary>
		/// A failure inside the insert procedure comes back as a SqlException, not as false.
		/// </summary>
		public override bool Add()		
			{	
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesDecimal_INSERT";
				cmd.CommandType = CommandType.StoredProcedure;
				// cmd is reused by every method, so earlier parameters must be cleared or they
				// would be sent again alongside these.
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
				SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Decimal);
				lParamPropertyValue.Value = this.xPropertyValue;
				cmd.Parameters.Add(lParamPropertyValue);
	
				int lAffectedRows = cmd.ExecuteNonQuery();
				// With row counts turned off in the procedure, ExecuteNonQuery yields -1 and this
				// is false even though the insert ran.
				return (lAffectedRows > 0);
			
		}
	
		public override bool Edit()		
			{	
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesDecimal_UPDATE";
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
				SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Decimal);
				lParamPropertyValue.Value = this.xPropertyValue;
				cmd.Parameters.Add(lParamPropertyValue);
	
				int lAffectedRows = cmd.ExecuteNonQuery();
				return (lAffectedRows > 0);
			
		}
	
		/// <summary>
		/// Only the two keys are passed, so the current PropertyValue does not influence the
		/// delete.
		/// </summary>
		public override bool Delete(){   
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesDecimal_DELETE";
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
		/// On no rows it returns false and changes nothing; on a hit it takes the first row into
		/// all three fields and the stored row.
		/// </summary>
		public override bool Read(){   
				cmd.Connection = this.cnn;   
				cmd.CommandText = "CustomFieldsValuesDecimal_SELECT";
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
				// Fill opens cnn itself if it is closed and closes it afterwards; the other
				// methods need it open already.
				dad.Fill(tbl);
				if (tbl.Rows.Count > 0){
					DataRow row = tbl.Rows[0];
					this.xCustomFieldsValuesDecimalRow = row;
					this.xPropertyID = (int)row["PropertyID"];
					this.xParentID = (int)row["ParentID"];
					// The unboxing cast needs a decimal in the column: a float column yields a
					// double and throws InvalidCastException, as does DBNull.
					this.xPropertyValue = (decimal)row["PropertyValue"];
					
					return true;
				}
				return false;
		}
		/// <summary>
		/// Sends only xPropertyID and returns every row the procedure produces as a new table,
		/// without touching this object's fields.
		/// </summary>
		public DataTable ReadCustomFieldsPropertyCustomFieldsValuesDecimal() {
	
			cmd.Connection = this.cnn;
			cmd.CommandText = "CustomFieldsValuesDecimal_CustomFieldsProperty_S";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
	
			//FKProperty
			SqlParameter lParamFKProperty = new SqlParameter("@FKProperty", SqlDbType.Int);
			lParamFKProperty.Value = this.xPropertyID;
			cmd.Parameters.Add(lParamFKProperty);
	
			SqlDataAdapter dad = new SqlDataAdapter();		
			dad.SelectCommand = cmd;
			DataTable tbl = new DataTable("CustomFieldsProperty_CustomFieldsValuesDecimal");	
			dad.Fill(tbl);
			return tbl;
		}
		
		
/// <summary>
/// Same three parameters as Add and Edit; the save procedure alone decides whether to insert or
/// update.
/// </summary>
public bool Save(){
	cmd.Connection = this.cnn;   
	cmd.CommandText = "CustomFieldsValuesDecimal_SAVE";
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
	SqlParameter lParamPropertyValue = new SqlParameter("@PropertyValue", SqlDbType.Decimal);
	lParamPropertyValue.Value = this.xPropertyValue;
	cmd.Parameters.Add(lParamPropertyValue);
	
	int lAffectedRows = cmd.ExecuteNonQuery();
	return (lAffectedRows > 0);
}
	}
}
