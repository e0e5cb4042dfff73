using System;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Loader;

// Starts the game through the host (example/) as `dotnet run --project example` does, each start in a load
// context of its own so that the game's and the engine's statics begin fresh; a data folder shared by two starts
// is a second start on the same phone.
public class Game
{
	/// <summary>
	/// A collectible context. Load gives it its own copies of the game, the stubs and the host, so
	/// every static starts fresh for each Game.
	/// </summary>
	class Context : AssemblyLoadContext
	{
		public Context() : base(true) {}

		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			// Any other assembly returns null and is resolved in the default context, so the
			// framework types are shared with the test.
			return name.Name == "Assembly-CSharp" || name.Name == "Stubs" || name.Name == "FindingWind.Example" ? LoadFromAssemblyPath(path) : null;
		}
	}

	public readonly string Data;
	readonly StringWriter m_Out = new StringWriter();
	readonly Context m_Context = new Context();
	readonly object m_Session;

	public Game(string data = null, params string[] args)
	{
		// With no folder given, a new temp folder makes this the first start on a new phone.
		Data = data ?? Path.Combine(Path.GetTempPath(), "findingwind-" + Guid.NewGuid().ToString("N"));
		// a fixed clock (a later --date wins), so that no test meets midnight or a week's end by chance
		string[] all = new string[args.Length + 4];
		all[0] = "--data";
		all[1] = Data;
		all[2] = "--date";
		all[3] = "2027-01-06T10:00:00";
		args.CopyTo(all, 4);
		// Session is taken from this context's copy of the host, never from one the test itself
		// loaded.
		Type session = m_Context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "FindingWind.Example.dll")).GetType("Session");
		m_Session = Activator.CreateInstance(session, m_Out, all);
	}

	// everything printed so far
	public string Output { get { return m_Out.ToString(); } }

	// typed commands, one a line; returns what they printed
	public string Do(params string[] lines)
	{
		// Remember where the output ends now, so that only what these lines print is returned.
		int start = m_Out.GetStringBuilder().Length;
		foreach(string line in lines)
		{
			m_Session.GetType().GetMethod("Execute").Invoke(m_Session, new object[] { line });
		}
		return m_Out.ToString().Substring(start);
	}

	// a test's own call to a stand-in, e.g. the store's SetPaid
	public object Call(string type, string method, params object[] args)
	{
		// Static methods only, since the target is null. GetMethod throws AmbiguousMatchException
		// if the type has overloads of that name.
		return FindType(type).GetMethod(method).Invoke(null, args);
	}

	// the game server stops answering: each request fails as on a network error
	public void ServerDown()
	{
		// The stubs' types in this context differ from any the test could name, so the reply is
		// built with an expression tree over the found types.
		Type request = FindType("UnityEngine.WebRequest"), reply = FindType("UnityEngine.WebReply");
		Expression error = Expression.MemberInit(Expression.New(reply), Expression.Bind(reply.GetField("Error"), Expression.Constant("Couldn't connect to host")));
		// The lambda ignores its request, so every request to this host gets the same error.
		Delegate serve = Expression.Lambda(typeof(Func<,>).MakeGenericType(request, reply), error, Expression.Parameter(request)).Compile();
		Call("UnityEngine.Host", "RegisterWeb", "gameserver.example", serve);
	}

	Type FindType(string name)
	{
		// The first type found by that name wins. If none is found, ArgumentException carries the
		// name.
		foreach(Assembly a in m_Context.Assemblies)
		{
			Type t = a.GetType(name);
			if(t != null)
			{
				return t;
			}
		}
		throw new ArgumentException(name);
	}

	// a second start on the same phone
	public Game Restart(params string[] args)
	{
		// A new load context on the same data folder. The old Game's objects stay as they were.
		return new Game(Data, args);
	}
}
