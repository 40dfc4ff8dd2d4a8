// Stands in for the engine's Animator: its parameters, and in place of the animation clips a
// plain table set by the scene: which parameter puts the animator in which state, and which
// animation-event message that state sends after how long.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(string name)
		{
			fullPathHash = Animator.StringToHash(name);
			int dot = name.LastIndexOf('.');
			shortNameHash = Animator.StringToHash(dot < 0 ? name : name.Substring(dot + 1));
		}

		public int fullPathHash { get; private set; }
		public int shortNameHash { get; private set; }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == fullPathHash || hash == shortNameHash;
		}
	}

	public class Animator : Behaviour
	{
		const string BaseState = "Base.drive";

		class Rule
		{
			public string state;
			public string eventMessage;
			public float eventDelay;
		}

		Dictionary<int, Rule> rules = new Dictionary<int, Rule>();
		Dictionary<int, bool> bools = new Dictionary<int, bool>();
		Dictionary<int, float> floats = new Dictionary<int, float>();
		string state = BaseState;

		// FNV-1a of the name: the same name always gives the same hash.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
			{
				hash ^= c;
				hash *= 16777619;
			}
			return (int)hash;
		}

		// The scene's table: when the bool `parameter` becomes true, or the trigger `parameter` is
		// set, the state becomes `state`, and eventDelay seconds later (scaled time) eventMessage, if
		// any, is sent to this object; when that bool goes false again the state returns to
		// "Base.drive".
		public void AddRule(string parameter, string state, string eventMessage = null, float eventDelay = 0f)
		{
			rules[StringToHash(parameter)] = new Rule { state = state, eventMessage = eventMessage, eventDelay = eventDelay };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			bool old = GetBool(id);
			bools[id] = value;
			Rule rule;
			if (old == value || !rules.TryGetValue(id, out rule)) return;
			if (value)
				Enter(rule);
			else if (state == rule.state)
				state = BaseState;
		}

		public bool GetBool(string name)
		{
			return GetBool(StringToHash(name));
		}

		public bool GetBool(int id)
		{
			bool value;
			return bools.TryGetValue(id, out value) && value;
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		public void SetFloat(int id, float value)
		{
			floats[id] = value;
		}

		public float GetFloat(string name)
		{
			return GetFloat(StringToHash(name));
		}

		public float GetFloat(int id)
		{
			float value;
			return floats.TryGetValue(id, out value) ? value : 0f;
		}

		public void SetTrigger(string name)
		{
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id)
		{
			Rule rule;
			if (rules.TryGetValue(id, out rule)) Enter(rule);
		}

		void Enter(Rule rule)
		{
			state = rule.state;
			if (rule.eventMessage == null) return;
			string message = rule.eventMessage;
			Engine.Schedule(this, rule.eventDelay, delegate
			{
				if (gameObject.activeInHierarchy) gameObject.SendMessage(message);
			});
		}
	}
}
