/*
 * Holds one custom field's id, name, type, parent id and untyped value; both ids start at -1 and
 * the type at String.
 */
namespace CustomFields
{
	public class CustomFieldsProperty
	{
		public int PropertyID;
		public string PropertyName;
		public CustomFieldsType PropertyTypeID;
		public int ParentID;
		public object PropertyValue;
		public CustomFieldsProperty()
		{	
			PropertyID = -1;
			PropertyName  = string.Empty;
			PropertyTypeID = CustomFieldsType.String;
			ParentID = -1;
			PropertyValue = new object();
			
		}
	}
}
