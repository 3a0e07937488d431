/*
 * Keeps a fixed table of named, typed settings as shared static instances, with a name lookup
 * built from them by reflection. Each entry is an IntSetting, BoolSetting, FixedSetting,
 * StringSetting, ColorSetting, BlobSetting, IntArraySetting or PointArraySetting, built from a
 * StringTable name and often a second value. The internal aliases point at some of these same
 * instances. The static constructor runs after every field initializer and fills SettingsByName
 * from the public fields. Reads and writes go through typed public methods that forward to
 * protected virtual Core methods, so a subclass answers only the kinds it overrides.
 */
using System.Collections.Generic;
using System.Reflection;

abstract class FieldIndex {
	/// <summary>
	/// Static initializers run top to bottom, so these instances exist before the aliases below use
	/// them and before the static constructor reads them through reflection. The number passed to
	/// StringTable.GetString2 selects the setting's name, and that name becomes its key in
	/// SettingsByName.
	/// </summary>
	public readonly static FieldIndex Setting1 = new IntSetting(StringTable.GetString2(1267835717));
	/// <summary>
	/// The second constructor argument, where given, is the setting's default. Entries built from a
	/// name alone get whatever their type's one-argument constructor sets.
	/// </summary>
	public readonly static FieldIndex Setting2 = new IntSetting(StringTable.GetString2(1267835698), 2);
	public readonly static FieldIndex Setting3 = new IntSetting(StringTable.GetString2(1267835692));
	public readonly static FieldIndex Setting4 = new IntSetting(StringTable.GetString2(1267835673), 2);
	public readonly static FieldIndex Setting5 = new BoolSetting(StringTable.GetString2(1267835659), false);
	public readonly static FieldIndex Setting6 = new FixedSetting(StringTable.GetString2(1267820980), 0);
	public readonly static FieldIndex Setting7 = new IntSetting(StringTable.GetString2(1267838203));
	public readonly static FieldIndex Setting8 = new BoolSetting(StringTable.GetString2(1267838187), false);
	public readonly static FieldIndex Setting9 = new BoolSetting(StringTable.GetString2(1267838173), true);
	public readonly static FieldIndex Setting10 = new BoolSetting(StringTable.GetString2(1267838146), false);
	public readonly static FieldIndex Setting11 = new BoolSetting(StringTable.GetString2(1267838134), false);
	public readonly static FieldIndex Setting12 = new BoolSetting(StringTable.GetString2(1267838113), false);
	public readonly static FieldIndex Setting13 = new BoolSetting(StringTable.GetString2(1267838097), false);
	public readonly static FieldIndex Setting14 = new BoolSetting(StringTable.GetString2(1267838092), false);
	public readonly static FieldIndex Setting15 = new IntSetting(StringTable.GetString2(1267838076), 91440);
	public readonly static FieldIndex Setting16 = new IntSetting(StringTable.GetString2(1267838051), 45720);
	public readonly static FieldIndex Setting17 = new IntSetting(StringTable.GetString2(1267838035), 91440);
	public readonly static FieldIndex Setting18 = new IntSetting(StringTable.GetString2(1267838017), 45720);
	public readonly static FieldIndex Setting19 = new IntSetting(StringTable.GetString2(1267838006), 0);
	public readonly static FieldIndex Setting20 = new IntSetting(StringTable.GetString2(1267837991), 0);
	public readonly static FieldIndex Setting21 = new IntSetting(StringTable.GetString2(1267837974), 0);
	public readonly static FieldIndex Setting22 = new IntSetting(StringTable.GetString2(1267838459), 0);
	public readonly static FieldIndex Setting23 = new IntSetting(StringTable.GetString2(1267838452), 1);
	public readonly static FieldIndex Setting24 = new IntSetting(StringTable.GetString2(1267838433), 91440);
	public readonly static FieldIndex Setting25 = new BoolSetting(StringTable.GetString2(1267838423), false);
	public readonly static FieldIndex Setting26 = new IntSetting(StringTable.GetString2(1267838393), 0);
	public readonly static FieldIndex Setting27 = new BoolSetting(StringTable.GetString2(1267838377), false);
	public readonly static FieldIndex Setting28 = new BoolSetting(StringTable.GetString2(1267838367), false);
	public readonly static FieldIndex Setting29 = new BoolSetting(StringTable.GetString2(1267838337), false);
	public readonly static FieldIndex Setting30 = new StringSetting(StringTable.GetString2(1267838315));
	public readonly static FieldIndex Setting31 = new IntSetting(StringTable.GetString2(1267838296), 1);
	public readonly static FieldIndex Setting32 = new StringSetting(StringTable.GetString2(1267838287));
	public readonly static FieldIndex Setting33 = new BoolSetting(StringTable.GetString2(1267838271), false);
	public readonly static FieldIndex Setting34 = new BoolSetting(StringTable.GetString2(1267838250), false);
	public readonly static FieldIndex Setting35 = new BoolSetting(StringTable.GetString2(1267838233), false);
	public readonly static FieldIndex Setting36 = new BoolSetting(StringTable.GetString2(1267838221), false);
	public readonly static FieldIndex Setting37 = new BoolSetting(StringTable.GetString2(1267838716), false);
	public readonly static FieldIndex Setting38 = new BoolSetting(StringTable.GetString2(1267838689), false);
	public readonly static FieldIndex Setting39 = new StringSetting(StringTable.GetString2(1267838667));
	public readonly static FieldIndex Setting40 = new FixedSetting(StringTable.GetString2(1267838660), 2359296);
	public readonly static FieldIndex Setting41 = new FixedSetting(StringTable.GetString2(1267838644), 65536);
	public readonly static FieldIndex Setting42 = new BlobSetting(StringTable.GetString2(1267838617));
	public readonly static FieldIndex Setting43 = new IntSetting(StringTable.GetString2(1267838615), 0);
	public readonly static FieldIndex Setting44 = new StringSetting(StringTable.GetString2(1267838592));
	public readonly static FieldIndex Setting45 = new FixedSetting(StringTable.GetString2(1267838578), 0);
	public readonly static FieldIndex Setting46 = new FixedSetting(StringTable.GetString2(1267838554), 65536);
	public readonly static FieldIndex Setting47 = new FixedSetting(StringTable.GetString2(1267838540), 0);
	public readonly static FieldIndex Setting48 = new BoolSetting(StringTable.GetString2(1267838513), false);
	public readonly static FieldIndex Setting49 = new ColorSetting(StringTable.GetString2(1267838503));
	public readonly static FieldIndex Setting50 = new FixedSetting(StringTable.GetString2(1267838478), 0);
	public readonly static FieldIndex Setting51 = new FixedSetting(StringTable.GetString2(1267838972), 0);
	public readonly static FieldIndex Setting52 = new FixedSetting(StringTable.GetString2(1267838951), 0);
	public readonly static FieldIndex Setting53 = new FixedSetting(StringTable.GetString2(1267838932), 0);
	public readonly static FieldIndex Setting54 = new IntSetting(StringTable.GetString2(1267838904), 0);
	public readonly static FieldIndex Setting55 = new IntSetting(StringTable.GetString2(1267838890), 0);
	public readonly static FieldIndex Setting56 = new IntSetting(StringTable.GetString2(1267838885), 0);
	public readonly static FieldIndex Setting57 = new IntSetting(StringTable.GetString2(1267838870), 0);
	public readonly static FieldIndex Setting58 = new IntArraySetting(StringTable.GetString2(1267838854));
	public readonly static FieldIndex Setting59 = new PointArraySetting(StringTable.GetString2(1267838837), 2);
	public readonly static FieldIndex Setting60 = new IntSetting(StringTable.GetString2(1267838810), 0);
	public readonly static FieldIndex Setting61 = new IntSetting(StringTable.GetString2(1267838792), 0);
	public readonly static FieldIndex Setting62 = new IntSetting(StringTable.GetString2(1267838781), 0);
	public readonly static FieldIndex Setting63 = new IntSetting(StringTable.GetString2(1267838754), 0);
	public readonly static FieldIndex Setting64 = new IntSetting(StringTable.GetString2(1267838743), 0);
	public readonly static FieldIndex Setting65 = new IntSetting(StringTable.GetString2(1267838724), 0);
	public readonly static FieldIndex Setting66 = new IntSetting(StringTable.GetString2(1267837161), 0);
	public readonly static FieldIndex Setting67 = new IntSetting(StringTable.GetString2(1267837150), 0);
	public readonly static FieldIndex Setting68 = new IntSetting(StringTable.GetString2(1267837123), 0);
	public readonly static FieldIndex Setting69 = new IntSetting(StringTable.GetString2(1267837104), 0);
	public readonly static FieldIndex Setting70 = new IntSetting(StringTable.GetString2(1267837092));
	public readonly static FieldIndex Setting71 = new IntSetting(StringTable.GetString2(1267837078));
	public readonly static FieldIndex Setting72 = new IntSetting(StringTable.GetString2(1267837057));
	public readonly static FieldIndex Setting73 = new IntSetting(StringTable.GetString2(1267837042));
	public readonly static FieldIndex Setting74 = new IntSetting(StringTable.GetString2(1267837026), 0);
	public readonly static FieldIndex Setting75 = new IntSetting(StringTable.GetString2(1267837010), 0);
	public readonly static FieldIndex Setting76 = new IntSetting(StringTable.GetString2(1267836995), 0);
	public readonly static FieldIndex Setting77 = new IntSetting(StringTable.GetString2(1267836978), 0);
	public readonly static FieldIndex Setting78 = new IntSetting(StringTable.GetString2(1267836960), 0);
	public readonly static FieldIndex Setting79 = new ColorSetting(StringTable.GetString2(1267836945), System.Drawing.Color.White);
	public readonly static FieldIndex Setting80 = new ColorSetting(StringTable.GetString2(1267836929), System.Drawing.Color.White);
	public readonly static FieldIndex Setting81 = new IntSetting(StringTable.GetString2(1267837429), 65536);
	public readonly static FieldIndex Setting82 = new BoolSetting(StringTable.GetString2(1267837403), true);
	public readonly static FieldIndex Setting83 = new BlobSetting(StringTable.GetString2(1267837397));
	public readonly static FieldIndex Setting84 = new BoolSetting(StringTable.GetString2(1267837382), true);
	public readonly static FieldIndex Setting85 = new BoolSetting(StringTable.GetString2(1267837366), true);
	public readonly static FieldIndex Setting86 = new BoolSetting(StringTable.GetString2(1267837346), true);
	public readonly static FieldIndex Setting87 = new ColorSetting(StringTable.GetString2(1267837340), System.Drawing.Color.Black);
	public readonly static FieldIndex Setting88 = new IntSetting(StringTable.GetString2(1267837324), 0);
	public readonly static FieldIndex Setting89 = new IntSetting(StringTable.GetString2(1267837309), 9525);
	public readonly static FieldIndex Setting90 = new IntSetting(StringTable.GetString2(1267837293), 0);
	public readonly static FieldIndex Setting91 = new IntSetting(StringTable.GetString2(1267837277), 0);
	public readonly static FieldIndex Setting92 = new IntSetting(StringTable.GetString2(1267837251), 0);
	public readonly static FieldIndex Setting93 = new IntSetting(StringTable.GetString2(1267837226), 0);
	public readonly static FieldIndex Setting94 = new IntSetting(StringTable.GetString2(1267837203), 1);
	public readonly static FieldIndex Setting95 = new IntSetting(StringTable.GetString2(1267837689), 1);
	public readonly static FieldIndex Setting96 = new IntSetting(StringTable.GetString2(1267837670), 1);
	public readonly static FieldIndex Setting97 = new IntSetting(StringTable.GetString2(1267837646), 1);
	public readonly static FieldIndex Setting98 = new PointArraySetting(StringTable.GetString2(1267837621), 2);
	public readonly static FieldIndex Setting99 = new IntSetting(StringTable.GetString2(1267837593), 2);
	public readonly static FieldIndex Setting100 = new IntSetting(StringTable.GetString2(1267837571), 2);
	public readonly static FieldIndex Setting101 = new FixedSetting(StringTable.GetString2(1267837559), 524288);
	public readonly static FieldIndex Setting102 = new IntSetting(StringTable.GetString2(1267837530), 65536);
	// The settings above under the names their callers use. kyb to kye step with the fields, as the
	// obfuscated names do; the readable names were matched by value kind and default, since the
	// settings' own names are hidden. Being internal, they stay out of SettingsByName.
	internal readonly static FieldIndex BorderStyle = Setting2;
	internal readonly static FieldIndex LineStyle = Setting4;
	internal readonly static FieldIndex LayoutInCell = Setting5;
	internal readonly static FieldIndex Rotation = Setting6;
	internal readonly static FieldIndex Alignment = Setting7;
	internal readonly static FieldIndex AllowOverlap = Setting9;
	internal readonly static FieldIndex MarginLeft = Setting15;
	internal readonly static FieldIndex MarginTop = Setting16;
	internal readonly static FieldIndex MarginRight = Setting17;
	internal readonly static FieldIndex MarginBottom = Setting18;
	internal readonly static FieldIndex LeftOffset = Setting19;
	internal readonly static FieldIndex TopOffset = Setting20;
	internal readonly static FieldIndex RightOffset = Setting21;
	internal readonly static FieldIndex BottomOffset = Setting22;
	internal readonly static FieldIndex ShapeType = Setting23;
	internal readonly static FieldIndex Text = Setting30;
	internal readonly static FieldIndex kyb = Setting54;
	internal readonly static FieldIndex kyc = Setting55;
	internal readonly static FieldIndex kyd = Setting56;
	internal readonly static FieldIndex kye = Setting57;

	/// <summary>
	/// The settings by name, as the static constructor builds them.
	/// </summary>
	public static Dictionary<string, FieldIndex> ByName {
		// Returns the live dictionary itself rather than a copy, so a change made through it is
		// seen by every other user of ByName or SettingsByName.
		get { return SettingsByName; }
	}
	//Lookup
	public static Dictionary<string, FieldIndex> SettingsByName;

	/// <summary>
	/// Runs once, before FieldIndex is first used and after all the static field initializers
	/// above, so each public setting is already constructed when it is read here.
	/// </summary>
	static FieldIndex() {
		//Build lookup
		//Use reflection for static fields to avoid maintaining list by hand
		FieldInfo[] fields = typeof(FieldIndex).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

		// The capacity counts every public static field, including SettingsByName itself, which
		// the type check below skips. It is only a size hint.
		SettingsByName = new Dictionary<string, FieldIndex>(fields.Length);

		for (int i = 0; i < fields.Length; ++i) {
			FieldInfo fi = fields[i];
			// Only fields declared with exactly the type FieldIndex pass this check. That drops
			// the dictionary field, and it would also drop a field declared with a subclass type.
			if (!fi.FieldType.Equals(typeof(FieldIndex))) {
				continue;
			}

			// For a static field, null is passed as the target instance.
			FieldIndex setting = (FieldIndex)fi.GetValue(null);
			// The indexer overwrites instead of throwing. If two settings resolve to the same
			// name, only the one enumerated later is kept, and reflection does not promise any
			// field order.
			SettingsByName[setting.name] = setting;
		}
	}

	private string name;
	/// <summary>
	/// Starts false for every new setting. Copy carries over the flag's current value.
	/// </summary>
	protected internal bool isLocked;
	/// <summary>
	/// This constructor never sets this field, so it keeps the enum's default value until something
	/// else assigns it. GetValueKind, GetPropertyType, Equals and GetHashCode all read it.
	/// </summary>
	protected PropertyType valueKind;

	protected FieldIndex(string name) {
		this.name = name;
		isLocked = false;
	}

	/// <summary>
	/// These are the base read and write hooks. Each read returns its type's default and each write
	/// does nothing. Asking a setting for a kind it does not override therefore gives false, 0, 0f,
	/// Color.Empty, an empty string or null, not an error.
	/// </summary>
	protected virtual bool ReadBoolCore() {
		return default(bool);
	}

	protected virtual void WriteCore(bool value) {
	}

	protected virtual int ReadIntCore() {
		return default(int);
	}

	protected virtual void WriteCore(int value) {
	}

	protected virtual float ReadFloatCore() {
		return default(float);
	}

	protected virtual void WriteCore(float value) {
	}

	protected virtual System.Drawing.Color ReadColorCore() {
		System.Drawing.Color value = System.Drawing.Color.Empty;
		return value;
	}

	protected virtual void WriteCore(System.Drawing.Color value) {
	}

	protected virtual int[] ReadIntArrayCore() {
		return null;
	}

	protected virtual void WriteCore(int[] value) {
	}

	protected virtual System.Drawing.Point[] ReadPointArrayCore() {
		return null;
	}

	protected virtual void WriteCore(System.Drawing.Point[] value) {
	}

	protected virtual string ReadStringCore() {
		return string.Empty;
	}

	protected virtual void WriteCore(string value) {
	}

	protected virtual Blob ReadBlobCore() {
		return null;
	}

	protected virtual void WriteCore(Blob value) {
	}

	protected internal virtual void AppendValue(System.Text.StringBuilder builder) {
	}

	/// <summary>
	/// With no argument, Name reads the setting's name. The one-argument Name overloads below write
	/// a value instead, and the argument's compile-time type picks the overload.
	/// </summary>
	public string Name() {
		return name;
	}

	public PropertyType GetValueKind() {
		return valueKind;
	}

	public bool ReadBool() {
		return ReadBoolCore();
	}

	/// <summary>
	/// Overload resolution sends a bool to WriteCore(bool), an int to WriteCore(int), and so on. A
	/// value of a kind the setting does not override reaches the empty base hook and is dropped
	/// without error.
	/// </summary>
	public void Name(bool value) {
		WriteCore(value);
	}

	public int ReadInt() {
		return ReadIntCore();
	}

	public void Name(int value) {
		WriteCore(value);
	}

	public float ReadFloat() {
		return ReadFloatCore();
	}

	public void Name(float value) {
		WriteCore(value);
	}

	public System.Drawing.Color ReadColor() {
		return ReadColorCore();
	}

	public void Name(System.Drawing.Color value) {
		WriteCore(value);
	}

	public string ReadString() {
		return ReadStringCore();
	}

	public void Name(string value) {
		WriteCore(value);
	}

	public int[] ReadIntArray() {
		return ReadIntArrayCore();
	}

	public void Name(int[] value) {
		WriteCore(value);
	}

	public System.Drawing.Point[] ReadPointArray() {
		return ReadPointArrayCore();
	}

	public void Name(System.Drawing.Point[] value) {
		WriteCore(value);
	}

	public Blob ReadBlob() {
		return ReadBlobCore();
	}

	public void Name(Blob value) {
		WriteCore(value);
	}

	/// <summary>
	/// Compares values, not names, so two different settings of the same kind holding equal values
	/// are equal. The reference check comes first, so an object always equals itself, even for a
	/// kind the switch below has no case for.
	/// </summary>
	public override bool Equals(object obj) {
		if (this == obj)
			return true;
		// A null obj, an object that is not a FieldIndex, or a setting of a different kind is
		// unequal before any value is read.
		if (!(obj is FieldIndex other) || other.GetValueKind() != GetValueKind())
			return false;

		// A kind without a case here falls to default and compares unequal, unless the reference
		// check above already matched.
		switch (GetValueKind()) {
		case PropertyType.Boolean:
			return other.ReadBool() == ReadBool();

		case PropertyType.Integer:
			return other.ReadInt() == ReadInt();

		case PropertyType.Color:
			return other.ReadColor() == ReadColor();

		case PropertyType.Text:
			return other.ReadString() == ReadString();

		case PropertyType.Picture:
			// The casts to object make this a reference comparison. Two distinct Blob instances
			// are unequal even with the same contents, while two null blobs are equal.
			return (object)other.ReadBlob() == (object)ReadBlob();

		default:
			return false;
		};
	}

	/// <summary>
	/// Depends only on the kind, which Equals also requires to match, so the hash stays stable
	/// while values change.
	/// </summary>
	public override int GetHashCode() {
		return valueKind.GetHashCode();
	}
	/// <summary>
	/// Returns the same value as GetValueKind.
	/// </summary>
	public PropertyType GetPropertyType() {
		return valueKind;
	}

	/// <summary>
	/// A setting of the same name and kind holding the same value, for a property table of its own.
	/// </summary>
	internal FieldIndex Copy() {
		// MemberwiseClone keeps the runtime subclass and copies each field as it stands, including
		// isLocked. The copy is shallow, so any reference-typed field is shared by both objects,
		// not duplicated.
		return (FieldIndex)MemberwiseClone();
	}

	// The value accessors as the property tables' callers name them.
	public int GetInt() {
		return ReadIntCore();
	}

	public int IntValue() {
		return ReadIntCore();
	}

	/// <summary>
	/// Same read as GetInt and IntValue.
	/// </summary>
	public int aibz() {
		return ReadIntCore();
	}

	public float GetFloat() {
		return ReadFloatCore();
	}

	/// <summary>
	/// Same write as SetValue(int) and Name(int).
	/// </summary>
	public void kzi(int value) {
		WriteCore(value);
	}

	/// <summary>
	/// The SetValue overloads forward just as the Name overloads do. There is no SetValue for float
	/// or Color; only Name covers those two kinds.
	/// </summary>
	public void SetValue(int value) {
		WriteCore(value);
	}

	public void SetValue(bool value) {
		WriteCore(value);
	}

	public void SetValue(string value) {
		WriteCore(value);
	}

	public void SetValue(int[] value) {
		WriteCore(value);
	}

	public void SetValue(System.Drawing.Point[] value) {
		WriteCore(value);
	}

	public void SetValue(Blob value) {
		WriteCore(value);
	}
}
