namespace SytaRio.Core
{
	using System;
	using System.Collections.Generic;
	using System.Net;
	using System.Text;

	public sealed class HttpUtility
	{
		/// <summary>
		/// Dictionary whose ToString rebuilds a query string from its pairs, e.g. {a:1, b:2} gives
		/// "a=1&amp;b=2". Values are written as stored, not re-encoded.
		/// </summary>
		private sealed class HttpQSCollection : Dictionary<string, string>
		{
			public override string ToString()
			{
				var count = Count;
				if (count == 0)
					return string.Empty;
				var sb = new StringBuilder();
				var keysCollection = Keys;
				foreach (var key in Keys)
				{
					sb.AppendFormat("{0}={1}&", key, this[key]);
				}
				// Drops the '&' written after the last pair.
				if (sb.Length > 0)
					sb.Length--;
				return sb.ToString();
			}
		}

		/// <summary>
		/// 	Parse a query string.
		/// 	This method assumes UTF-8 encoding of the query argument.
		/// </summary>
		/// <param name = "query">Query string</param>
		/// <returns>Collection of query parameters</returns>
		public static Dictionary<string, string> ParseQueryString(string query)
		{
			return ParseQueryString(query, Encoding.UTF8);
		}

		/// <summary>
		/// 	Parse a query string into a collection of key-and-value pairs. 
		/// </summary>
		/// <param name = "query">Query string</param>
		/// <param name = "encoding">Character encoding of input string</param>
		/// <returns>Collection of query parameters</returns>
		/// <remarks>
		/// 	This method does a HTML-decode of the query string.
		/// </remarks>
		public static Dictionary<string, string> ParseQueryString(string query,
																  Encoding encoding)
		{
			if (query == null)
				throw new ArgumentNullException("query");
			if (encoding == null)
				throw new ArgumentNullException("encoding");
			// An empty query or a lone '?' yields an empty collection without parsing.
			if (query.Length == 0 || (query.Length == 1 && query[0] == '?'))
				return new HttpQSCollection();
			// Strips one leading '?'. For example, "?a=1&b=x%20y" gives a="1" and b="x y".
			if (query[0] == '?')
				query = query.Substring(1);
			var result = new HttpQSCollection();
			ParseQueryString(query, encoding, result);
			return result;
		}

		internal static void ParseQueryString(string query, Encoding encoding, Dictionary<string, string> result)
		{
			if (query.Length == 0)
				return;
			// HTML decoding runs before splitting, so an encoded &amp; separates pairs like a
			// plain '&'.
			var decoded = WebUtility.HtmlDecode(query);
			var decodedLength = decoded.Length;
			var namePosStart = 0;
			var first = true;
			while (namePosStart <= decodedLength)
			{
				var valuePosStart = -1;
				var valuePosEnd = -1;
				for (var i = namePosStart; i < decodedLength; ++i)
				{
					if (valuePosStart == -1 && decoded[i] == '=')
					{
						valuePosStart = i + 1;
					}
					else if (decoded[i] == '&')
					{
						valuePosEnd = i;
						break;
					}
				}
				if (first)
				{
					first = false;
					if (decoded[namePosStart] == '?')
						namePosStart++;
				}
				string name;
				if (valuePosStart == -1)
				{
					name = null;
					valuePosStart = namePosStart;
				}
				else
				{
					// The name ends one character before the value start, which drops the '='. For
					// "a=1" this takes one character, "a".
					name = WebUtility.UrlDecode(decoded.Substring(namePosStart, valuePosStart - namePosStart - 1));
				}
				// No '&' was found, so this is the last pair; -1 ends the loop after it is added.
				if (valuePosEnd < 0)
				{
					namePosStart = -1;
					valuePosEnd = decoded.Length;
				}
				else
				{
					namePosStart = valuePosEnd + 1;
				}
				var value = WebUtility.UrlDecode(decoded.Substring(valuePosStart, valuePosEnd - valuePosStart));
				// A repeated name joins its values with a comma; a segment without a name is skipped.
				if (name != null)
				{
					string existing;
					if (result.TryGetValue(name, out existing))
						result[name] = existing + "," + value;
					else
						result.Add(name, value);
				}
				if (namePosStart == -1)
					break;
			}
		}
	}
}
