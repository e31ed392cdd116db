using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CustomFields;
using Xunit;

namespace CustomFields.Tests
{
	/// <summary>
	/// Runs the classes against the server that CUSTOMFIELDS_CONNECTION names; tests/run.sh starts
	/// the SQL Server stand-in for them. Each test keeps to its own PropertyID.
	/// </summary>
	public class CustomFieldsTests
	{
		static SqlConnection Open()
		{
			SqlConnection cnn = new SqlConnection(Environment.GetEnvironmentVariable("CUSTOMFIELDS_CONNECTION"));
			cnn.Open();
			return cnn;
		}

		/// <summary>
		/// Add, Read, Edit, Save over an existing and a new pair, the field's list and Delete, then Edit
		/// and Delete of the gone pair; each Read starts from a field value that it must replace.
		/// </summary>
		static void RoundTrip(dynamic dac, int propertyID, Func<DataTable> list, dynamic first, dynamic second, dynamic third)
		{
			using SqlConnection cnn = Open();
			dac.Connection = cnn;
			dac.PropertyID = propertyID;
			dac.ParentID = 1;
			dac.PropertyValue = first;
			Assert.True(dac.Add());
			dac.PropertyValue = second;
			Assert.True(dac.Read());
			Assert.Equal(first, dac.PropertyValue);

			dac.PropertyValue = second;
			Assert.True(dac.Edit());
			dac.PropertyValue = first;
			Assert.True(dac.Read());
			Assert.Equal(second, dac.PropertyValue);

			dac.PropertyValue = third;
			Assert.True(dac.Save());
			dac.PropertyValue = second;
			Assert.True(dac.Read());
			Assert.Equal(third, dac.PropertyValue);
			dac.ParentID = 2;
			dac.PropertyValue = second;
			Assert.True(dac.Save());

			DataRow[] rows = list().Select("", "ParentID");
			Assert.Equal(new object[] { propertyID, 1, third, propertyID, 2, second }, rows.SelectMany(row => row.ItemArray));

			Assert.True(dac.Delete());
			dac.ParentID = 1;
			Assert.True(dac.Delete());
			Assert.False(dac.Read());
			Assert.False(dac.Edit());
			Assert.False(dac.Delete());
		}

		[Fact]
		public void StringRoundTrip()
		{
			DACCustomFieldsValuesString dac = new DACCustomFieldsValuesString();
			RoundTrip(dac, 101, () => dac.ReadCustomFieldsPropertyCustomFieldsValuesString(), "red", "green", "blue");
		}

		[Fact]
		public void DateTimeRoundTrip()
		{
			DACCustomFieldsValuesDateTime dac = new DACCustomFieldsValuesDateTime();
			RoundTrip(dac, 102, () => dac.ReadCustomFieldsPropertyCustomFieldsValuesDateTime(), new DateTime(2026, 1, 2, 3, 4, 5), new DateTime(1999, 12, 31, 23, 59, 59), new DateTime(2030, 6, 15));
		}

		[Fact]
		public void DecimalRoundTrip()
		{
			DACCustomFieldsValuesDecimal dac = new DACCustomFieldsValuesDecimal();
			RoundTrip(dac, 103, () => dac.ReadCustomFieldsPropertyCustomFieldsValuesDecimal(), 12.5m, -3.1416m, 1000000.0001m);
		}

		[Fact]
		public void IntegerRoundTrip()
		{
			DACCustomFieldsValuesInteger dac = new DACCustomFieldsValuesInteger();
			RoundTrip(dac, 104, () => dac.ReadCustomFieldsPropertyCustomFieldsValuesInteger(), 7, -40, int.MaxValue);
		}

		[Fact]
		public void BoolRoundTrip()
		{
			DACCustomFieldsValuesBool dac = new DACCustomFieldsValuesBool();
			RoundTrip(dac, 105, () => dac.ReadCustomFieldsPropertyCustomFieldsValuesBool(), true, false, true);
		}

		/// <summary>
		/// Read of a pair with no row returns false and keeps the fields and the row of the last Read;
		/// Add of a pair with a row throws.
		/// </summary>
		[Fact]
		public void MissingAndExistingPairs()
		{
			using SqlConnection cnn = Open();
			DACCustomFieldsValuesInteger dac = new DACCustomFieldsValuesInteger { Connection = cnn, PropertyID = 200, ParentID = 1, PropertyValue = 5 };
			Assert.True(dac.Add());
			Assert.True(dac.Read());
			DataRow row = dac.CustomFieldsValuesIntegerRow;
			Assert.Equal(5, row["PropertyValue"]);

			dac.ParentID = 2;
			dac.PropertyValue = 6;
			Assert.False(dac.Read());
			Assert.Equal((200, 2, 6), (dac.PropertyID, dac.ParentID, dac.PropertyValue));
			Assert.Same(row, dac.CustomFieldsValuesIntegerRow);

			dac.ParentID = 1;
			Assert.Throws<SqlException>(() => dac.Add());
			Assert.True(dac.Delete());
		}
	}
}
