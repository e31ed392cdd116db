/*
 * Enumerates the value kinds a custom field can hold, numbered from one.
 */
namespace CustomFields
{
	public enum CustomFieldsType
	{
		String = 1,
		DateTime = 2,
		Decimal = 3,
		Integer = 4,
		Bool = 5,
		ValueList = 6
	}
}
