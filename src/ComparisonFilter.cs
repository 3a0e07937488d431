internal sealed class ComparisonFilter
{
	private ExpressionEvaluator evaluator;

	private int position;

	private CriteriaOperator criteriaOperator;

	private object criteriaValue;

	public ComparisonFilter(ExpressionEvaluator wd, int id, object ob)
	{
		evaluator = wd;
		position = id;
		ParseCriteria(ob);
	}

	public int GetPosition()
	{
		int k = position;
		return k;
	}

	/// <summary>
	/// With no operator set, every value matches. A failed comparison counts as no match rather
	/// than throwing.
	/// </summary>
	public bool Matches(object ob)
	{
		bool flag = true;
		if (criteriaOperator != CriteriaOperator.None)
		{
			try
			{
				int num = evaluator.Compare(ob, criteriaValue);
				flag = criteriaOperator switch
				{
					CriteriaOperator.Equal => num == 0, 
					CriteriaOperator.NotEqual => num != 0, 
					CriteriaOperator.LessThan => num < 0, 
					CriteriaOperator.GreaterThan => num > 0, 
					CriteriaOperator.GreaterThanOrEqual => num >= 0, 
					CriteriaOperator.LessThanOrEqual => num <= 0, 
					_ => flag, 
				};
			}
			catch
			{
				flag = false;
			}
		}
		bool result = flag;
		return result;
	}

	private EvalResult ParseCriteria(object criteria)
	{
		// Non-text criteria keep this default, which is equality against the value as given.
		criteriaOperator = CriteriaOperator.Equal;
		criteriaValue = criteria;
		string text = string.Empty;
		if (ExpressionEvaluator.IsText(criteria))
		{
			text = criteria as string;
			if (text.Length > 0)
			{
				switch (text[0])
				{
				case '=':
					criteriaOperator = CriteriaOperator.Equal;
					text = text.Substring(1, text.Length - 1);
					break;
				// Two-character prefixes are tested first, so ">=5" yields GreaterThanOrEqual with
				// "5", not GreaterThan with "=5".
				case '>':
					if (text.Length > 1 && text[1] == '=')
					{
						criteriaOperator = CriteriaOperator.GreaterThanOrEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else
					{
						criteriaOperator = CriteriaOperator.GreaterThan;
						text = text.Substring(1, text.Length - 1);
					}
					break;
				case '<':
					if (text.Length > 1 && text[1] == '=')
					{
						criteriaOperator = CriteriaOperator.LessThanOrEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else if (text.Length > 1 && text[1] == '>')
					{
						criteriaOperator = CriteriaOperator.NotEqual;
						text = text.Substring(2, text.Length - 2);
					}
					else
					{
						criteriaOperator = CriteriaOperator.LessThan;
						text = text.Substring(1, text.Length - 1);
					}
					break;
				}
			}
			// The remainder is used as a number when it converts, so ">=10" compares against 10;
			// otherwise it stays text.
			object obj = text;
			EvalResult obj2 = evaluator.TryConvert(ref obj, ArgumentKind.Number);
			criteriaValue = (obj2 == EvalResult.Success ? obj : ((object)text));
		}
		return EvalResult.Success;
	}
}
