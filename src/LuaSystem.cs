/*
 * Owns one static UniLua state, loads startup scripts into it and exposes static helpers for
 * calling Lua. Start creates the state and queues four files; once all have run, it reads
 * Buildin_ChannelID into PlayerInfo and flags the menu. Files download concurrently through WWW
 * but execute in queue order, each waiting on the job keyed one below it. The helpers move values
 * through LuaData and restore the stack top; LuaData maps Lua values to C# objects, with tables as
 * string-keyed dictionaries.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using UniLua;
using System.Collections.Generic;

public class LuaSystem : MonoBehaviour{

	/// <summary>
	/// Per-file job: sb receives the downloaded source, and isDone is set just before that source
	/// runs, which releases the next file.
	/// </summary>
	class LuaWWWST {
		public StringBuilder sb = new StringBuilder();
		public bool isDone;
	}

	/// <summary>
	/// Next job key. It starts at 1, so the first job finds no key 0 to wait for.
	/// </summary>
	static int WorkIndex = 1;
	static Dictionary<int, LuaWWWST> workList = new Dictionary<int, LuaWWWST>();

	public void DoLuaFile(string Filename) {
		string filepath = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			filepath = "file://" + Application.dataPath + "/Raw/" + Filename;
		}
		else if (Application.platform == RuntimePlatform.Android) {
			filepath = "jar:file://" + Application.dataPath + "!/assets/" + Filename;
		}
		else {
			filepath = "file://" + Application.dataPath + "/StreamingAssets/" + Filename;
		}
		// The job is registered before its coroutine starts so that later jobs and WaitDoneAndGo
		// see it; the first call stores key 1 and leaves WorkIndex at 2.
		WorkIndex++;
		workList[WorkIndex - 1] = new LuaWWWST();
		StartCoroutine(IEDoLuaFile(filepath, WorkIndex - 1));
	}

	public IEnumerator IEDoLuaFile(string Filename, int workindex) {
		yield return StartCoroutine(LoadWWW(Filename, workindex));
		// Files run in the order they were queued: each waits for the one before it.
		while (workList.ContainsKey(workindex - 1) && !workList[workindex - 1].isDone)
			yield return 1;
		LuaWWWST thistask = workList[workindex];
		thistask.isDone = true;
		workList[workindex] = thistask;
		DoString(thistask.sb.ToString().Trim());
	}
	
	IEnumerator LoadWWW(string filepath, int workindex) {
		WWW www = new WWW(filepath);
		yield return www;
		if (!String.IsNullOrEmpty(www.error)) {
			string errorText = new StringBuilder(www.error).ToString();
			throw new Exception(errorText);
		}
		LuaWWWST thistask = workList[workindex];
		thistask.sb = new StringBuilder(www.text);
		workList[workindex] = thistask;
	}


	/// <summary>
	/// Waits until every queued file is done before the callback. Files are run in the order they
	/// were queued.
	/// </summary>
	IEnumerator WaitDoneAndGo(Action callback) {
		while (true) {
			bool allDone = true;
			foreach (var pair in workList) {
				if (!pair.Value.isDone) {
					allDone = false;
					break;
				}
			}
			if (allDone)
				break;

			yield return 1;
		}
		callback();
	}

	/// <summary>
	/// Start must run before any static helper, since they all use this state.
	/// </summary>
	static UniLua.ILuaState lua = null;
	void OnLuaLoaded() {
		// The int cast needs the result to be a boxed int, so a loaded script must define
		// Buildin_ChannelID.
		PlayerInfo.ChannelID = (int)ToGlobalObject("Buildin_ChannelID", typeof(int));
		StartToMenu.isLUAloaded = true;
	}
	// Use this for initialization
	void Start () {
		lua = LuaAPI.NewState();
		lua.L_OpenLibs();

		DoLuaFile("lua/buildin.lua");//一定要最先载入
		DoLuaFile("lua/main.lua");
		DoLuaFile("lua/config.lua");
		DoLuaFile("lua/function.lua");
		StartCoroutine(WaitDoneAndGo(OnLuaLoaded ));
	}

	public static void DoString(string codestring) {
		var result = lua.L_DoString(codestring);
		if (result != ThreadStatus.LUA_OK) {
			// On failure the error message is left on the stack; the helpers that call DoString
			// reset the top afterward.
			Debug.LogError("DoString failed!! lua Error: " + result + " 原因: " + ((ILuaAPI)lua).ToString(-1));
		}
	}

	//多返回值的api
	static object[] PCall(object[] para) {
		//注意在写那边的pcall的时候必须传初始化值，不然界面乱码
		object[] result = null;
		// The caller must already have pushed the function; arguments go above it, and a failed
		// push returns null.
		for (int i = 0; i < para.Length; i++)
			if (!LuaData.PushData(lua, para[i]))
				return result;
		int top = lua.GetTop();
		ThreadStatus ts = lua.PCall(para.Length, -1, 0);
		if (ts != ThreadStatus.LUA_OK) {
			Debug.LogError("PCall failed!! lua Error: " + ts + " 原因: " + ((ILuaAPI)lua).ToString(-1));
		}
		else {
			// Index just below the function. With the function at 1 and two arguments at 2 and 3,
			// top is 3 and bottom is 0, so every result from index 1 up is collected.
			int bottom = top - 1 - para.Length;

			var rv = new List<object>();
			for (int i = bottom + 1; i <= lua.GetTop(); i++) {
				object _rv;
				if (!LuaData.ToData(lua, i, out _rv)) {
					Debug.LogError("PCall failed!! lua Error: " + -1 + " 原因: ToData时发生错误。");
					return result;
				}
				rv.Add(_rv);
			}
			result = rv.ToArray();
		}
		return result;
	}

	/// <summary>
	/// A missing global pushes nil, so the call fails, is logged and returns null.
	/// </summary>
	public static object[] GlobalPCall(string funcname, params object[] para) {
		int top = lua.GetTop();
		lua.GetGlobal(funcname);
		object[] result = PCall(para);
		lua.SetTop(top);
		return result;
	}
	//简单类型用这个绝对安全！！而且简单快捷
	public static object[] EasyPCall(string funcname, params object[] para) {
		int top = lua.GetTop();
		// funcname is evaluated as a Lua expression into the global ___tempRetVar, so it may be a
		// field path such as a.b; that global keeps the value afterward.
		DoString("___tempRetVar=" + funcname);
		lua.GetGlobal("___tempRetVar");
		object[] result = PCall(para);
		lua.SetTop(top);
		return result;
	}

	static object ToObject(Type t) {
		object obj=null;
		if (!LuaData.ToData(lua, -1, out obj))
			return null;

		return JFTools.ChangeType(obj,t);
	}

	public static object ToEasyObject(string name, Type t) {
		int top = lua.GetTop();
		DoString("___tempRetVar=" + name);
		lua.GetGlobal("___tempRetVar");
		object result = ToObject(t);
		lua.SetTop(top);
		return result;
	}

	public static object ToGlobalObject(string name, Type t) {
		int top = lua.GetTop();
		lua.GetGlobal(name);
		object result = ToObject(t);
		lua.SetTop(top);
		return result;
	}
}

public class LuaData {
	public class TTABLE:Dictionary<string, object> { }
	public class ERROR { }

	//obj结果可能为null
	public static bool ToData(ILuaState lua, int idx, out object obj) {
		obj = null;
		// Nil or an empty slot yields null and true; functions, full userdata and threads are
		// logged and return false.
		switch (lua.Type(idx)) {
			case LuaType.LUA_TNONE: case LuaType.LUA_TNIL: {
				obj = null;
				break;
			}
			case LuaType.LUA_TBOOLEAN: {
				obj = lua.ToBoolean(idx);
				break;
			}
			case LuaType.LUA_TLIGHTUSERDATA: {
				obj = lua.ToUserData(idx);
				break;
			}
			case LuaType.LUA_TNUMBER: {
				obj = lua.ToNumber(idx);
				break;
			}
			case LuaType.LUA_TUINT64: {
				obj = lua.ToUInt64(idx);
				break;
			}
			case LuaType.LUA_TSTRING: {
				obj = lua.ToString(idx);
				break;
			}
			case LuaType.LUA_TTABLE: {
				TTABLE tb = new TTABLE();
				lua.PushNil();
				// Next pops the key and pushes the next pair; the key is read from a copy (ToString
				// turns a number into a string in place), and the Pop keeps the key on top for the
				// next call.
				while (lua.Next(idx < 0 ? idx - 1 : idx)) {
					object data;
					if (!ToData(lua, -1, out data))
						return false;
					lua.PushValue(-2);
					// Keys are stored as strings, so the Lua array {10, 20} comes back with keys
					// "1" and "2".
					tb[lua.ToString(-1)] = data;
					lua.Pop(2);
				}
				obj = tb;
				break;
			}
			default: {
				Debug.LogError("ToData Error: Unknow Type.");
				return false;
			}
		}
		return true;
	}

	public static bool PushData(ILuaState lua, object obj) {
		// obj must be non-null. Matching is by exact type, so a long or a List, for example, is
		// logged and rejected.
		Type type = obj.GetType();
		if (type == typeof(int)) {
			lua.PushInteger((int)obj);
		}
		else if (type == typeof(float)) {
			lua.PushNumber((float)obj);
		}
		else if (type == typeof(double)) {
			lua.PushNumber((double)obj);
		}
		else if (type == typeof(ulong)) {
			lua.PushUInt64((ulong)obj);
		}
		else if (type == typeof(UInt32)) {
			lua.PushUnsigned((UInt32)obj);
		}
		else if (type == typeof(string)) {
			lua.PushString((string)obj);
		}
		else if (type == typeof(bool)) {
			lua.PushBoolean((bool)obj);
		}
		else if (type == typeof(TTABLE)) {
			lua.NewTable();
			TTABLE tb = (TTABLE)obj;
			foreach (var pair in tb) {
				if (!PushData(lua, pair.Key) || !PushData(lua, pair.Value))
					return false;
				lua.SetTable(-3);
			}
		}
		else {
			Debug.LogError("PushData Error: Unknow Type. (" + type.ToString() + ")");
			return false;
		}
		return true;
	}
}
