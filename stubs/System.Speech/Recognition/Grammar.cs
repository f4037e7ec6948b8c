// Stand-in for System.Speech's recognition grammars (Mono has none): phrases, choices and
// semantic values built up as the real classes are, matched word by word against an utterance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Speech.Recognition
{
	public class Grammar
	{
		private readonly GrammarBuilder builder;

		public Grammar(GrammarBuilder builder)
		{
			if(builder == null)
				throw new ArgumentNullException("builder");
			this.builder = builder;
		}

		/// <summary>
		/// The semantic value of the first way the whole utterance matches, or false when none does.
		/// </summary>
		internal bool TryMatch(string[] words, out object value)
		{
			foreach(var match in builder.Match(words, 0, builder.Culture ?? CultureInfo.CurrentCulture))
			{
				if(match.Key == words.Length)
				{
					value = match.Value;
					return true;
				}
			}
			value = null;
			return false;
		}

		internal static string[] Words(string text)
		{
			return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				.Select(w => w.Trim(',', '.', '!', '?', ';', ':'))
				.Where(w => w.Length > 0)
				.ToArray();
		}
	}

	/// <summary>
	/// A sequence of phrases, choices and semantic values, heard one after the other.
	/// </summary>
	public class GrammarBuilder
	{
		private readonly List<object> elements = new List<object>();

		public GrammarBuilder()
		{
		}

		public GrammarBuilder(string phrase)
		{
			Append(phrase);
		}

		public CultureInfo Culture { get; set; }

		public void Append(string phrase)
		{
			elements.Add(Grammar.Words(phrase));
		}

		public void Append(Choices alternateChoices)
		{
			elements.Add(alternateChoices);
		}

		public void Append(SemanticResultValue semanticValue)
		{
			elements.Add(semanticValue);
		}

		/// <summary>
		/// Every way the elements from <paramref name="index"/> on match the words from
		/// <paramref name="position"/>: the position after the match and the semantic value it gives.
		/// </summary>
		internal IEnumerable<KeyValuePair<int, object>> Match(string[] words, int position, CultureInfo culture, int index = 0, object value = null)
		{
			if(index == elements.Count)
			{
				yield return new KeyValuePair<int, object>(position, value);
				yield break;
			}
			object element = elements[index];
			var semantic = element as SemanticResultValue;
			var phrase = element as string[];
			IEnumerable<KeyValuePair<int, object>> heads;
			if(semantic != null)
				heads = new[] { new KeyValuePair<int, object>(position, semantic.Value) };
			else if(phrase != null)
				heads = MatchPhrase(phrase, words, position, culture) ? new[] { new KeyValuePair<int, object>(position + phrase.Length, value) } : new KeyValuePair<int, object>[0];
			else
				heads = ((Choices)element).Alternatives.SelectMany(a => a.Match(words, position, culture))
					.Select(m => new KeyValuePair<int, object>(m.Key, m.Value ?? value));
			foreach(var head in heads)
				foreach(var match in Match(words, head.Key, culture, index + 1, head.Value))
					yield return match;
		}

		private static bool MatchPhrase(string[] phrase, string[] words, int position, CultureInfo culture)
		{
			if(position + phrase.Length > words.Length)
				return false;
			for(int i = 0; i < phrase.Length; i++)
				if(string.Compare(phrase[i], words[position + i], culture, CompareOptions.IgnoreCase) != 0)
					return false;
			return true;
		}
	}

	/// <summary>
	/// Alternatives, any one of which is heard.
	/// </summary>
	public class Choices
	{
		internal readonly List<GrammarBuilder> Alternatives = new List<GrammarBuilder>();

		public Choices(params string[] phrases)
		{
			foreach(string phrase in phrases)
				Alternatives.Add(new GrammarBuilder(phrase));
		}

		public Choices(params GrammarBuilder[] alternateChoices)
		{
			Alternatives.AddRange(alternateChoices);
		}
	}

	/// <summary>
	/// Appended to a builder, gives the builder's match this semantic value.
	/// </summary>
	public class SemanticResultValue
	{
		public SemanticResultValue(object value)
		{
			Value = value;
		}

		internal object Value { get; private set; }
	}
}
