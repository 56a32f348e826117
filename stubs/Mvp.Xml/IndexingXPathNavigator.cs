// Stand-in for the Mvp.Xml library's IndexingXPathNavigator, which can't be had here. Only the members the
// project calls: keys declared like xsl:key (AddKey), built once over the document (BuildIndexes), and Select,
// which answers key('name', value) anywhere in an expression from the built index and leaves the rest of the
// expression to the wrapped navigator.
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Mvp.Xml.Common.XPath
{
	public class IndexingXPathNavigator
	{
		private XPathNavigator _Navigator;
		private List<string[]> _Keys = new List<string[]>();
		private Dictionary<string, Dictionary<string, List<XPathNavigator>>> _Indexes = new Dictionary<string, Dictionary<string, List<XPathNavigator>>>();
		private KeyContext _Context;

		public IndexingXPathNavigator(XPathNavigator pNavigator)
		{
			_Navigator = pNavigator;
			_Context = new KeyContext(this);
		}

		/// <summary>
		/// Declares a key: every node matched by pMatch is indexed under the string values of pUse, evaluated from
		/// that node. Keys of the same name add up.
		/// </summary>
		public void AddKey(string pName, string pMatch, string pUse)
		{
			_Keys.Add(new string[] { pName, pMatch, pUse });
		}

		public void BuildIndexes()
		{
			_Indexes.Clear();
			foreach (string[] key in _Keys)
			{
				Dictionary<string, List<XPathNavigator>> index;
				if (!_Indexes.TryGetValue(key[0], out index))
					_Indexes[key[0]] = index = new Dictionary<string, List<XPathNavigator>>();
				XPathExpression use = XPathExpression.Compile(key[2]);
				XPathNodeIterator nodes = _Navigator.Select(key[1]);
				while (nodes.MoveNext())
				{
					XPathNavigator node = nodes.Current.Clone();
					foreach (string value in StringValues(node.Evaluate(use)))
					{
						List<XPathNavigator> list;
						if (!index.TryGetValue(value, out list))
							index[value] = list = new List<XPathNavigator>();
						list.Add(node);
					}
				}
			}
		}

		public XPathNodeIterator Select(string pXPath)
		{
			XPathExpression expression = XPathExpression.Compile(pXPath);
			if (pXPath.Contains("key("))
				expression.SetContext(_Context);
			return _Navigator.Select(expression);
		}

		private static IEnumerable<string> StringValues(object pValue)
		{
			XPathNodeIterator nodes = pValue as XPathNodeIterator;
			if (nodes == null)
			{
				yield return Convert.ToString(pValue, System.Globalization.CultureInfo.InvariantCulture);
				yield break;
			}
			while (nodes.MoveNext())
				yield return nodes.Current.Value;
		}

		private XPathNodeIterator Lookup(string pName, object pValue)
		{
			List<XPathNavigator> found = new List<XPathNavigator>();
			Dictionary<string, List<XPathNavigator>> index;
			if (!_Indexes.TryGetValue(pName, out index))
				throw new XPathException("No key named '" + pName + "' has been built.");
			foreach (string value in StringValues(pValue))
			{
				List<XPathNavigator> list;
				if (index.TryGetValue(value, out list))
					foreach (XPathNavigator node in list)
						if (!found.Exists(n => n.IsSamePosition(node)))
							found.Add(node);
			}
			found.Sort((a, b) => a.ComparePosition(b) == XmlNodeOrder.After ? 1 : a.IsSamePosition(b) ? 0 : -1);
			return new ListIterator(found, 0);
		}

		/// <summary>Resolves key() in expressions given to Select.</summary>
		private class KeyContext : XsltContext, IXsltContextFunction
		{
			private IndexingXPathNavigator _Owner;
			public KeyContext(IndexingXPathNavigator pOwner) { _Owner = pOwner; }

			public override IXsltContextFunction ResolveFunction(string pPrefix, string pName, XPathResultType[] pArgTypes)
			{
				return pPrefix == "" && pName == "key" ? this : null;
			}
			public override IXsltContextVariable ResolveVariable(string pPrefix, string pName) { return null; }
			public override int CompareDocument(string pBaseUri, string pNextBaseUri) { return string.CompareOrdinal(pBaseUri, pNextBaseUri); }
			public override bool PreserveWhitespace(XPathNavigator pNode) { return true; }
			public override bool Whitespace { get { return true; } }

			public int Minargs { get { return 2; } }
			public int Maxargs { get { return 2; } }
			public XPathResultType ReturnType { get { return XPathResultType.NodeSet; } }
			public XPathResultType[] ArgTypes { get { return new XPathResultType[] { XPathResultType.String, XPathResultType.Any }; } }
			public object Invoke(XsltContext pContext, object[] pArgs, XPathNavigator pDocContext)
			{
				return _Owner.Lookup(Convert.ToString(pArgs[0]), pArgs[1]);
			}
		}

		/// <summary>Iterates over a fixed list of nodes, handing out copies so callers may move them.</summary>
		private class ListIterator : XPathNodeIterator
		{
			private List<XPathNavigator> _Nodes;
			private int _Position;
			private XPathNavigator _Current;

			public ListIterator(List<XPathNavigator> pNodes, int pPosition)
			{
				_Nodes = pNodes;
				_Position = pPosition;
				if (pPosition > 0) _Current = pNodes[pPosition - 1].Clone();
			}
			public override XPathNodeIterator Clone() { return new ListIterator(_Nodes, _Position); }
			public override XPathNavigator Current { get { return _Current; } }
			public override int CurrentPosition { get { return _Position; } }
			public override int Count { get { return _Nodes.Count; } }
			public override bool MoveNext()
			{
				if (_Position >= _Nodes.Count) return false;
				_Current = _Nodes[_Position++].Clone();
				return true;
			}
		}
	}
}
