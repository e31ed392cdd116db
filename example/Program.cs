using System;
using System.Data;
using System.Data.SqlClient;
using CustomFields;

/// <summary>
/// Stores one value of each type for field 1 of record 1, reads them back, edits, lists, saves and
/// deletes them. The connection string comes from CUSTOMFIELDS_CONNECTION.
/// </summary>
using SqlConnection cnn = new SqlConnection(Environment.GetEnvironmentVariable("CUSTOMFIELDS_CONNECTION"));
cnn.Open();

DACCustomFieldsValuesString text = new DACCustomFieldsValuesString { Connection = cnn, PropertyID = 1, ParentID = 1, PropertyValue = "blue" };
DACCustomFieldsValuesDateTime date = new DACCustomFieldsValuesDateTime { Connection = cnn, PropertyID = 1, ParentID = 1, PropertyValue = new DateTime(2026, 12, 13, 9, 30, 0) };
DACCustomFieldsValuesDecimal price = new DACCustomFieldsValuesDecimal { Connection = cnn, PropertyID = 1, ParentID = 1, PropertyValue = 19.95m };
DACCustomFieldsValuesInteger count = new DACCustomFieldsValuesInteger { Connection = cnn, PropertyID = 1, ParentID = 1, PropertyValue = 42 };
DACCustomFieldsValuesBool flag = new DACCustomFieldsValuesBool { Connection = cnn, PropertyID = 1, ParentID = 1, PropertyValue = true };

Console.WriteLine("Add: {0} {1} {2} {3} {4}", text.Add(), date.Add(), price.Add(), count.Add(), flag.Add());
Console.WriteLine("Read: {0} {1} {2} {3} {4}", text.Read(), date.Read(), price.Read(), count.Read(), flag.Read());
Console.WriteLine("Values: {0} {1:s} {2} {3} {4}", text.PropertyValue, date.PropertyValue, price.PropertyValue, count.PropertyValue, flag.PropertyValue);

text.PropertyValue = "green";
Console.WriteLine("Edit: {0}, Read: {1} {2}", text.Edit(), text.Read(), text.PropertyValue);

// A second record for the same field, then every record's value of that field.
text.ParentID = 2;
text.PropertyValue = "red";
Console.WriteLine("Save: {0}", text.Save());
foreach (DataRow row in text.ReadCustomFieldsPropertyCustomFieldsValuesString().Rows)
	Console.WriteLine("Field {0}, record {1}: {2}", row["PropertyID"], row["ParentID"], row["PropertyValue"]);

Console.WriteLine("Delete: {0} {1} {2} {3} {4}", text.Delete(), date.Delete(), price.Delete(), count.Delete(), flag.Delete());
text.ParentID = 1;
Console.WriteLine("Delete: {0}, Read: {1}", text.Delete(), text.Read());
