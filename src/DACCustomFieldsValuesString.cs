/*
 * Maps a string custom-field value, keyed by a property ID and a parent ID, onto SQL Server stored
 * procedure calls. The caller sets PropertyID and ParentID, plus PropertyValue for writes, then
 * calls Add, Edit, Save, Delete or Read, each of which reuses the command and connection held by
 * the base container. Read copies the first returned row back into the fields, while the other
 * methods leave the fields as they are.
 */
using System.Data;
using System.Data.SqlClient;
namespace CustomFields
{
	public class DACCustomFieldsValuesString :DAC.DataAccessContainer
	{
		DataRow xCustomFieldsValuesStringRow;
		/// <summary>
		/// Both IDs start at -1, and that value is sent as-is if the caller never sets them.
		/// </summary>
		int xPropertyID = -1;
		int xParentID = -1;
		string xPropertyValue = string.Empty;
		public DACCustomFieldsValuesString()
		{
			TableName = "CustomFieldsValuesString";
			// The key values are always passed in by the caller, so the base container is told not
			// to generate one.
			AutoIncrement = false;
		}
		public int PropertyID
		{
			get{return xPropertyID;}
			set {xPropertyID = value;}
		}
		public int ParentID
		{
			get{return xParentID;}
			set{xParentID = value;}
		}
		public string PropertyValue
		{
			get{return xPropertyValue;}
			set{xPropertyValue = value;}
		}
		public DataRow CustomFieldsValuesStringRow
		{
			get{return xCustomFieldsValuesStringRow;}
		}
		
		public override bool Add()
		{
			cmd.Connection = cnn;
			cmd.CommandText = "CustomFieldsValuesString_INSERT";
			cmd.CommandType = CommandType.StoredProcedure;
			// The shared command keeps its parameters between calls, so they are cleared first;
			// without this, parameter names from an earlier call would be sent again.
			cmd.Parameters.Clear();
			SqlParameter newParam;
			newParam  = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@FKParent",SqlDbType.Int);
			newParam.Value = xParentID;
			cmd.Parameters.Add(newParam);
			// Size 1000 caps what is transmitted, so a longer value is cut to its first 1000
			// characters.
			newParam  = new SqlParameter("@PropertyValue",SqlDbType.VarChar,1000);
			newParam.Value = xPropertyValue;
			cmd.Parameters.Add(newParam);
			int rowsAffected = cmd.ExecuteNonQuery();
			// Success means at least one row was reported; if the procedure suppresses row counts,
			// ExecuteNonQuery returns -1 and this reports false.
			return rowsAffected > 0;
		}
		
		public override bool Edit()
		{
			cmd.Connection = cnn;
			cmd.CommandText = "CustomFieldsValuesString_UPDATE";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
			SqlParameter newParam;
			newParam  = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@FKParent",SqlDbType.Int);
			newParam.Value = xParentID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@PropertyValue",SqlDbType.VarChar,1000);
			newParam.Value = xPropertyValue;
			cmd.Parameters.Add(newParam);
			int rowsAffected = cmd.ExecuteNonQuery();
			return rowsAffected > 0;
		}

		public override bool Delete()
		{
			cmd.Connection = cnn;
			cmd.CommandText = "CustomFieldsValuesString_DELETE";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
			// Only the two keys are sent; PropertyValue plays no part in a delete.
			SqlParameter newParam;
			newParam  = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@FKParent",SqlDbType.Int);
			newParam.Value = xParentID;
			cmd.Parameters.Add(newParam);
			int rowsAffected = cmd.ExecuteNonQuery();
			return rowsAffected > 0;
		}
		
		public override bool Read()
		{
			cmd.Connection = cnn;
			cmd.CommandText = "CustomFieldsValuesString_SELECT";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
			SqlParameter newParam;
			newParam  = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@FKParent",SqlDbType.Int);
			newParam.Value = xParentID;
			cmd.Parameters.Add(newParam);
			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			dataAdapter.SelectCommand = cmd;
			DataTable CustomFieldsValuesStringTable = new DataTable("CustomFieldsValuesString");
			dataAdapter.Fill(CustomFieldsValuesStringTable);
			// Only the first row is used, and when nothing comes back the fields and the stored
			// row keep their earlier values, which is null for the row before any successful read.
			if (CustomFieldsValuesStringTable.Rows.Count > 0)
			{
				DataRow row = CustomFieldsValuesStringTable.Rows[0];
				xCustomFieldsValuesStringRow = row;
				// These casts throw if a key column comes back as DBNull, whereas a null
				// PropertyValue turns into an empty string through ToString.
				xPropertyID = (int)row["PropertyID"];
				xParentID = (int)row["ParentID"];
				xPropertyValue = row["PropertyValue"].ToString();
				return true;
			}
			else
			{
				return false;
			}
		}

		public DataTable ReadCustomFieldsPropertyCustomFieldsValuesString()
		{
			cmd.Connection = cnn;
			cmd.CommandText = "CustomFieldsValuesString_CustomFieldsProperty_S";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
			SqlParameter newParam;
			// Filters by property alone, so the returned table may hold values for many parents;
			// the fields are not changed.
			newParam = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			SqlDataAdapter dataAdapter =  new SqlDataAdapter();
			dataAdapter.SelectCommand = cmd;
			DataTable CustomFieldsDataTable = new DataTable("CustomFieldsProperty_CustomFieldsValuesString");
			dataAdapter.Fill(CustomFieldsDataTable);
			return CustomFieldsDataTable;	

		}

		public bool Save()
		{
			cmd.Connection = cnn;
			// Sends the same three parameters as Add and Edit, leaving the choice between
			// inserting and updating to this procedure, and uses the same row-count test for
			// success.
			cmd.CommandText = "CustomFieldsValuesString_SAVE";
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Clear();
			SqlParameter newParam;
			newParam  = new SqlParameter("@FKProperty",SqlDbType.Int);
			newParam.Value = xPropertyID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@FKParent",SqlDbType.Int);
			newParam.Value = xParentID;
			cmd.Parameters.Add(newParam);
			newParam  = new SqlParameter("@PropertyValue",SqlDbType.VarChar,1000);
			newParam.Value = xPropertyValue;
			cmd.Parameters.Add(newParam);
			int rowsAffected = cmd.ExecuteNonQuery();
			return rowsAffected > 0;
		}	
	}
}
