/*
 * Holds a set of optional criteria and tests an object against all of them in IsSameAs. Each
 * single-valued criterion is skipped while null, and each list is skipped while empty, so a fresh
 * instance accepts any ISectionsLookup. Callers fill criteria through the setters and add methods,
 * then call IsSameAs for each candidate. Clone gives a copy whose lists can change without
 * touching the original.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class PolicyCriteria : ICopyable, ICloneable
{
	private ISectionsLookup subject;
	private PolicyRule policy;
	private CertificateHolder digest;
	private SignerInfo signer;
	private BigNumber rules;

	private ISequenceCollection permissions = new ValueList2();
	private ISequenceCollection restrictions = new ValueList2();

	public PolicyCriteria()
	{
	}

	/// <summary>
	/// Scalar criteria are shared by reference with other, while both lists are copied into new
	/// ValueList2 instances, so adding to a clone's lists leaves the source's lists untouched.
	/// </summary>
	private PolicyCriteria(
		PolicyCriteria other)
	{
		this.subject = other.subject;
		this.policy = other.policy;
		this.digest = other.digest;
		this.signer = other.signer;
		this.rules = other.rules;

		this.restrictions = new ValueList2(other.restrictions);
		this.permissions = new ValueList2(other.permissions);
	}

	/// <summary>
	/// Checks whether the given object satisfies every criterion set on this instance.
	/// </summary>
	public bool IsSameAs(object obj)
	{
		// A null argument throws, whereas an object of the wrong type is simply rejected below.
		if (obj == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267771435));
		}
		ISectionsLookup candidate = obj as ISectionsLookup;
		if (candidate == null)
		{
			return false;
		}

		// Criteria are checked in order, and the first mismatch returns false; the field
		// comparisons run before any extension is parsed.
		if (this.subject != null && !this.subject.Equals(candidate))
		{
			return false;
		}

		if (this.rules != null && !candidate.GetSerialNumber().Equals(this.rules))
		{
			return false;
		}

		if (this.digest != null && !candidate.GetHolder().Equals(this.digest))
		{
			return false;
		}

		if (this.signer != null && !candidate.GetIssuer().Equals(this.signer))
		{
			return false;
		}

		if (this.policy != null && !candidate.__n97a9a66c6c800dc7a8328827(this.policy.sqc()))
		{
			return false;
		}

		// The range is located and parsed only when at least one list criterion is set. If the
		// candidate has no such range, the list criteria are not applied and control falls through
		// to true.
		if (this.permissions.Count > 0 || this.restrictions.Count > 0)
		{
			ByteSource extension = ((IRangeProvider)candidate).FindRange(ExtensionData.pik);
			if (extension != null)
			{
				DataParser parser;
				// A range that fails to parse counts as a non-match, not an error.
				try
				{
					parser = DataParser.hur(ByteConverter3.urm(extension));
				}
				catch (Exception)
				{
					return false;
				}

				RuleEntry[] entries = parser.__nd8fc6afe5424ade41f78f68c();

				if (this.permissions.Count > 0)
				{
					bool found = false;

					// A permission matches when any target of any entry has a TargetName contained
					// in the list. The outer loop stops once found is set, and break ends the
					// inner one. For example, with two entries where only the second holds a
					// listed name, found is set while scanning the second entry.
					for (int i = 0; i < entries.Length && !found; i++)
					{
						TargetRule[] targets = entries[i].__ndfe3ef5be0c7e13792b95527();

						for (int j = 0; j < targets.Length; j++)
						{
							Element3 name = targets[j].TargetName;
							if (name != null && this.permissions.Contains(name))
							{
								found = true;
								break;
							}
						}
					}

					if (!found)
					{
						return false;
					}
				}

				// Restrictions are matched the same way, but against each target's second accessor
				// instead of TargetName. When both lists are set, both must find a match.
				if (this.restrictions.Count > 0)
				{
					bool found = false;

					for (int i = 0; i < entries.Length && !found; i++)
					{
						TargetRule[] targets = entries[i].__ndfe3ef5be0c7e13792b95527();

						for (int j = 0; j < targets.Length; j++)
						{
							Element3 group = targets[j].__n4dcb5213b4cd9c3de2be8733();
							if (group != null && this.restrictions.Contains(group))
							{
								found = true;
								break;
							}
						}
					}

					if (!found)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	public Object Clone()
	{
		object copy = new PolicyCriteria(this);
		return copy;
	}

	public ISectionsLookup GetSubject()
	{
		ISectionsLookup value = this.subject;
		return value;
	}

	public void SetSubject(ISectionsLookup value)
	{
		this.subject = value;
	}

	public PolicyRule GetPolicy()
	{
		PolicyRule value = this.policy;
		return value;
	}

	public void SetPolicy(PolicyRule value)
	{
		this.policy = value;
	}

	/// <summary>
	/// Reads and writes the same field as GetPolicy and SetPolicy.
	/// </summary>
	public PolicyRule GetPolicyValue()
	{
		PolicyRule value = this.policy;
		return value;
	}

	public void SetPolicyValue(PolicyRule value)
	{
		this.policy = value;
	}

	public CertificateHolder GetDigest()
	{
		CertificateHolder value = this.digest;
		return value;
	}

	public void SetDigest(CertificateHolder value)
	{
		this.digest = value;
	}

	public SignerInfo GetSigner()
	{
		SignerInfo value = this.signer;
		return value;
	}

	public void SetSigner(SignerInfo value)
	{
		this.signer = value;
	}

	public BigNumber GetRules()
	{
		BigNumber value = this.rules;
		return value;
	}

	public void SetRules(BigNumber value)
	{
		this.rules = value;
	}

	public void AddPermission(Element3 value)
	{
		this.permissions.Add(value);
	}

	public void AddPermissionBytes(byte[] value)
	{
		this.AddPermission(Element3.fgw(Node2.FromBytes(value)));
	}

	public void SetPermissions(IEnumerable values)
	{
		this.permissions = ToElementSet(values);
	}

	public IEnumerable GetPermissions()
	{
		IEnumerable result = new EnumerableWrapper(this.permissions);
		return result;
	}

	public void AddRestriction(Element3 value)
	{
		this.restrictions.Add(value);
	}

	public void AddRestrictionBytes(byte[] value)
	{
		this.AddRestriction(Element3.fgw(Node2.FromBytes(value)));
	}

	public void SetRestrictions(IEnumerable values)
	{
		this.restrictions = ToElementSet(values);
	}

	public IEnumerable GetRestrictions()
	{
		IEnumerable result = new EnumerableWrapper(this.restrictions);
		return result;
	}

	/// <summary>
	/// Builds a new list from values. Element3 items are kept as they are; any other item is cast
	/// to byte[] and converted, so an item of another type throws InvalidCastException. A null
	/// values argument gives an empty list, which turns that criterion off.
	/// </summary>
	private ISequenceCollection ToElementSet(IEnumerable values)
	{
		ISequenceCollection result = new ValueList2();
		if (values != null)
		{
			foreach (object item in values)
			{
				bool isElement = item is Element3;
				if (isElement)
				{
					result.Add(item);
				}
				else
				{
					result.Add(Element3.fgw(Node2.FromBytes((byte[])item)));
				}
			}
		}
		return result;
	}
}
