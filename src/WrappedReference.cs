using System.Linq;
using System;

/**
 * Expression that wraps a reference to a source.
 */
internal sealed class WrappedReference : Expression, IDescribable
{ 
	/// <summary>
	/// Null only for a reference built by the parameterless constructor; ToAsn1Object then falls
	/// back to NULL (DescriptorDefaults.Empty2).
	/// </summary>
	private readonly PolicyIdentifier source;

	/**
	 * Constructor. Creates an empty reference.
	 */
	public WrappedReference( )
	{
		source = null;
	}
	
	/**
	 * Constructor. 
	 *
	 * @param source the referenced source.
	 */
	public WrappedReference( PolicyIdentifier source )
	{
		if( source == null )
			throw new ArgumentNullException(StringTable.GetString2(1267926151));
		this.source = source;
	}

	/**
	 * Construct and return an instance from another object.
	 *
	 * @param obj the required object.
	 *
	 * @return an object of the class.
	 */
	public static WrappedReference FromObject( object obj )
	{
		WrappedReference reference;
		// Null is passed through as a null reference rather than raising; a NullValue value maps to an
		// empty reference and any other type throws.
		if( obj == null || obj is WrappedReference )
			reference = (WrappedReference)obj;
		else if( obj is PolicyIdentifier )
			reference = new WrappedReference( (PolicyIdentifier)obj );
		else if( obj is NullValue )
			reference = new WrappedReference( );
		else
			throw new ArgumentException(StringTable.GetString2(1267926140) + obj.GetType().Name, 
				StringTable.GetString2(1267926078) );
		return reference;
	}
	
	/**
	 * Get the referenced source.
	 *
	 * @return the referenced source
	 */
	public PolicyIdentifier GetReference()
	{
		PolicyIdentifier reference = source;
		return reference;
	}
	
	/**
	 * Get the descriptor.
	 *
	 * @return the descriptor of the referenced source, or NULL
	 */
	public override Node2 ToAsn1Object()
	{
		Node2 descriptor = source == null ? DescriptorDefaults.Empty2 : source.ToAsn1Object( );
		return descriptor;
	}
}
