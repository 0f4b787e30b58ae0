// Stands in for UniLua, the C# Lua that LuaSystem drives through Lua's stack API. A thin façade
// over MoonSharp: the Lua stack is a list of DynValues over one MoonSharp Script, indexed as Lua
// does (1 is the bottom, -1 the top). Only the calls LuaSystem makes are here.
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace UniLua
{
	public enum ThreadStatus { LUA_OK = 0, LUA_ERRRUN = 2, LUA_ERRSYNTAX = 3 }

	public enum LuaType
	{
		LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING, LUA_TTABLE,
		LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD, LUA_TUINT64,
	}

	public interface ILuaAPI
	{
		int GetTop();
		void SetTop(int idx);
		void Pop(int n);
		void GetGlobal(string name);
		ThreadStatus PCall(int numArgs, int numResults, int errFunc);
		LuaType Type(int idx);
		bool ToBoolean(int idx);
		object ToUserData(int idx);
		double ToNumber(int idx);
		ulong ToUInt64(int idx);
		string ToString(int idx);
		void PushNil();
		void PushValue(int idx);
		void PushInteger(int n);
		void PushNumber(double n);
		void PushUInt64(ulong n);
		void PushUnsigned(uint n);
		void PushString(string s);
		void PushBoolean(bool b);
		void NewTable();
		void SetTable(int idx);
		bool Next(int idx);
	}

	public interface ILuaState : ILuaAPI
	{
		void L_OpenLibs();
		ThreadStatus L_DoString(string s);
	}

	public static class LuaAPI
	{
		public static ILuaState NewState() { return new LuaState(); }
	}

	class LuaState : ILuaState
	{
		readonly Script script = new Script(CoreModules.None);
		readonly List<DynValue> stack = new List<DynValue>();

		// The value at a Lua index, or null where the index is past the top (LUA_TNONE).
		DynValue At(int idx)
		{
			int i = idx > 0 ? idx : stack.Count + idx + 1;
			return i >= 1 && i <= stack.Count ? stack[i - 1] : null;
		}

		void Push(DynValue v) { stack.Add(v ?? DynValue.Nil); }

		public void L_OpenLibs() { script.Globals.RegisterCoreModules(CoreModules.Preset_Complete); }

		// luaL_dostring: load, then call with all results left on the stack; on failure the message is on top.
		public ThreadStatus L_DoString(string s)
		{
			DynValue chunk;
			try { chunk = script.LoadString(s); }
			catch (InterpreterException e) { PushString(e.DecoratedMessage ?? e.Message); return ThreadStatus.LUA_ERRSYNTAX; }
			Push(chunk);
			return PCall(0, -1, 0);
		}

		public int GetTop() { return stack.Count; }

		public void SetTop(int idx)
		{
			int n = idx >= 0 ? idx : stack.Count + idx + 1;
			while (stack.Count < n) stack.Add(DynValue.Nil);
			if (stack.Count > n) stack.RemoveRange(n, stack.Count - n);
		}

		public void Pop(int n) { SetTop(-n - 1); }

		public void GetGlobal(string name) { Push(script.Globals.Get(name)); }

		// Pops the function and its arguments; pushes its results (all of them when numResults is -1,
		// else exactly numResults, nil-padded), or on error the message. errFunc is not used (0 here).
		public ThreadStatus PCall(int numArgs, int numResults, int errFunc)
		{
			int fi = stack.Count - numArgs - 1;
			DynValue f = stack[fi];
			DynValue[] args = stack.GetRange(fi + 1, numArgs).ToArray();
			stack.RemoveRange(fi, numArgs + 1);
			bool callable = f.Type == DataType.Function || f.Type == DataType.ClrFunction
				|| (f.Type == DataType.Table && f.Table.MetaTable != null && f.Table.MetaTable.RawGet("__call") != null);
			if (!callable)
			{
				PushString("attempt to call a " + f.Type.ToLuaTypeString() + " value");
				return ThreadStatus.LUA_ERRRUN;
			}
			DynValue r;
			try { r = script.Call(f, args); }
			catch (InterpreterException e) { PushString(e.DecoratedMessage ?? e.Message); return ThreadStatus.LUA_ERRRUN; }
			var results = new List<DynValue>();
			if (r.Type == DataType.Tuple) results.AddRange(r.Tuple);
			else if (r.Type != DataType.Void) results.Add(r);
			if (numResults >= 0)
			{
				while (results.Count < numResults) results.Add(DynValue.Nil);
				results.RemoveRange(numResults, results.Count - numResults);
			}
			foreach (var v in results) Push(v);
			return ThreadStatus.LUA_OK;
		}

		public LuaType Type(int idx)
		{
			DynValue v = At(idx);
			if (v == null) return LuaType.LUA_TNONE;
			switch (v.Type)
			{
				case DataType.Boolean: return LuaType.LUA_TBOOLEAN;
				case DataType.Number: return LuaType.LUA_TNUMBER;
				case DataType.String: return LuaType.LUA_TSTRING;
				case DataType.Table: return LuaType.LUA_TTABLE;
				case DataType.Function: case DataType.ClrFunction: return LuaType.LUA_TFUNCTION;
				case DataType.UserData: return LuaType.LUA_TUSERDATA;
				case DataType.Thread: return LuaType.LUA_TTHREAD;
				default: return LuaType.LUA_TNIL;
			}
		}

		public bool ToBoolean(int idx) { DynValue v = At(idx); return v != null && v.CastToBool(); }

		public object ToUserData(int idx) { DynValue v = At(idx); return v != null && v.Type == DataType.UserData ? v.UserData.Object : null; }

		// Numbers, and strings that read as numbers; anything else is 0, as lua_tonumber gives.
		public double ToNumber(int idx) { DynValue v = At(idx); return (v == null ? null : v.CastToNumber()) ?? 0; }

		public ulong ToUInt64(int idx) { return (ulong)ToNumber(idx); }

		// Strings, and numbers as text; null for any other type. A number is turned into that string
		// in place, as lua_tolstring does.
		public string ToString(int idx)
		{
			DynValue v = At(idx);
			if (v != null && v.Type == DataType.Number) stack[idx > 0 ? idx - 1 : stack.Count + idx] = v = DynValue.NewString(v.CastToString());
			return v == null ? null : v.CastToString();
		}

		public void PushNil() { Push(DynValue.Nil); }
		public void PushValue(int idx) { Push(At(idx)); }
		public void PushInteger(int n) { Push(DynValue.NewNumber(n)); }
		public void PushNumber(double n) { Push(DynValue.NewNumber(n)); }
		public void PushUInt64(ulong n) { Push(DynValue.NewNumber(n)); }
		public void PushUnsigned(uint n) { Push(DynValue.NewNumber(n)); }
		public void PushString(string s) { Push(s == null ? DynValue.Nil : DynValue.NewString(s)); }
		public void PushBoolean(bool b) { Push(DynValue.NewBoolean(b)); }
		public void NewTable() { Push(DynValue.NewTable(script)); }

		// t[k] = v, where t is at idx, v is on top and k just below; pops k and v.
		public void SetTable(int idx)
		{
			Table t = At(idx).Table;
			t.Set(stack[stack.Count - 2], stack[stack.Count - 1]);
			Pop(2);
		}

		// Pops a key and pushes the next key and its value of the table at idx; false (nothing pushed) at the end.
		public bool Next(int idx)
		{
			Table t = At(idx).Table;
			DynValue key = stack[stack.Count - 1];
			Pop(1);
			TablePair? p = t.NextKey(key);
			if (p == null || p.Value.Key.IsNil()) return false;
			Push(p.Value.Key);
			Push(p.Value.Value);
			return true;
		}
	}
}
