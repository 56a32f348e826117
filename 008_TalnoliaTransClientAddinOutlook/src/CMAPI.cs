using System;
using System.Diagnostics;

using Talnolia.Common;

// Some files of the add-in open the store's namespace by its short name (using CMAPI;); the class
// below is the store itself.
namespace CMAPI
{
}

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The add-in's named-property store: its own values on mails and contacts (EncryptedData,
	/// TransMailAction, SourceLanguage, ...), kept as named properties in PS_PUBLIC_STRINGS, where
	/// Outlook also shows them as the item's user properties.
	/// </summary>
	public class CMAPI
	{
		/// <summary>
		/// The kinds of value a property holds; each is stored with its own MAPI property type.
		/// </summary>
		public enum EPropertyType
		{
			STRING,
			INTEGER,
			DOUBLE,
			BOOLEAN
		}

		/// <summary>
		/// One named property of one MAPI object. It keeps the MAPI utilities it was found with, so
		/// it still reads its object after the store is let go (the add-in's shutdown releases the
		/// store before the windows' wrappers, which read their item's properties as they go).
		/// </summary>
		public class MAPIProperty
		{
			private Redemption.MAPIUtils _MAPIUtils;
			private object _MAPIObject;
			private int _PropTag;
			private EPropertyType _Type;

			internal MAPIProperty(CMAPI MAPI, object MAPIObject, int PropTag, EPropertyType Type)
			{
				_MAPIUtils = MAPI.MAPIUtils;
				_MAPIObject = MAPIObject;
				_PropTag = PropTag;
				_Type = Type;
			}

			public EPropertyType Type
			{
				get
				{
					return _Type;
				}
			}

			/// <summary>
			/// A value is kept in the property's own type, so an enumeration written to an INTEGER
			/// property reads back as its number. It is stored with the item when the item is saved.
			/// </summary>
			public object Value
			{
				get
				{
					return _MAPIUtils.HrGetOneProp(_MAPIObject, _PropTag);
				}
				set
				{
					_MAPIUtils.HrSetOneProp(_MAPIObject, _PropTag, ToPropertyValue(value, _Type), false);
				}
			}

			/// <summary>
			/// Removes the property from the object; a null value removes it from the store.
			/// </summary>
			public void Delete()
			{
				_MAPIUtils.HrSetOneProp(_MAPIObject, _PropTag, null, false);
			}
		}

		/// <summary>
		/// MAPI property types of the four kinds (PT_STRING8, PT_LONG, PT_DOUBLE, PT_BOOLEAN).
		/// </summary>
		private static readonly int[] PropertyTypes = { CTransMAPIConstants.PT_STRING8, CTransMAPIConstants.PT_LONG, CTransMAPIConstants.PT_DOUBLE, CTransMAPIConstants.PT_BOOLEAN };

		private Redemption.MAPIUtils _MAPIUtils;

		public CMAPI(Redemption.MAPIUtils MAPIUtils)
		{
			_MAPIUtils = MAPIUtils;
		}

		internal Redemption.MAPIUtils MAPIUtils
		{
			get
			{
				return _MAPIUtils;
			}
		}

		/// <summary>
		/// The named property of that name on the object, whatever its kind, or null when the
		/// object has none. Custom is true for properties the user defined in Outlook.
		/// </summary>
		public MAPIProperty FindProperty(object MAPIOBJECT, string Name, bool Custom)
		{
			try
			{
				int PropId = GetIDsFromNames(MAPIOBJECT, Name);
				for (int Index = 0; Index < PropertyTypes.Length; Index++)
				{
					int PropTag = PropId | PropertyTypes[Index];
					object Value = _MAPIUtils.HrGetOneProp(MAPIOBJECT, PropTag);
					if (Value != null)
					{
						// The kind is the one of the value stored.
						EPropertyType Type = (Value is int) ? EPropertyType.INTEGER : (Value is double) ? EPropertyType.DOUBLE : (Value is bool) ? EPropertyType.BOOLEAN : EPropertyType.STRING;
						return new MAPIProperty(this, MAPIOBJECT, PropId | PropertyTypes[(int)Type], Type);
					}
				}
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
			return null;
		}

		/// <summary>
		/// Creates the named property with its kind's empty value and returns it.
		/// </summary>
		public MAPIProperty CreateProperty(object MAPIOBJECT, string Name, EPropertyType Type)
		{
			try
			{
				MAPIProperty Property = new MAPIProperty(this, MAPIOBJECT, GetIDsFromNames(MAPIOBJECT, Name) | PropertyTypes[(int)Type], Type);
				Property.Value = null;
				return Property;
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
				return null;
			}
		}

		/// <summary>
		/// The property id (the tag without its type) of the name in PS_PUBLIC_STRINGS.
		/// </summary>
		private int GetIDsFromNames(object MAPIOBJECT, string Name)
		{
			Redemption.SafeMailItem SafeItem = new Redemption.SafeMailItemClass();
			SafeItem.Item = MAPIOBJECT;
			return SafeItem.GetIDsFromNames(CTransMAPIConstants.PS_PUBLIC_STRINGS, Name) & unchecked((int)0xFFFF0000);
		}

		public void Uninitialize()
		{
			_MAPIUtils = null;
		}

		private static object ToPropertyValue(object Value, EPropertyType Type)
		{
			switch (Type)
			{
				case EPropertyType.INTEGER:
					return (Value == null) ? 0 : Convert.ToInt32(Value);
				case EPropertyType.DOUBLE:
					return (Value == null) ? 0.0 : Convert.ToDouble(Value);
				case EPropertyType.BOOLEAN:
					return (Value == null) ? false : Convert.ToBoolean(Value);
				default:
					return (Value == null) ? "" : Value.ToString();
			}
		}
	}
}
