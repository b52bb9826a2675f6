/*
 * Start initializes each reaction once, and React runs them in array order, passing this
 * collection; entries typed DelayedReaction are called through that type.
 */
using UnityEngine;

public class ReactionCollection : MonoBehaviour {

	public Reaction[] reactions = new Reaction[0];

	//初始化React
	void Start()
	{
		for( int i = 0; i < reactions.Length; i++ )//遍历所有的Reaction,把它们的初始化方法进行初始化
		{
			DelayedReaction delayed =  reactions[i] as DelayedReaction;

			if( delayed )//如果是这个类型的，
				delayed.Init();//就进行初始化 
			else
				reactions[i].Init();
		}
	}

	public void React()
	{
		for( int i = 0; i < reactions.Length; i++ )//遍历所有的Reactions
		{
			DelayedReaction delayed =  reactions[i] as DelayedReaction;

			if( delayed )//如果是这个类型的，
				delayed.React(this);//就调用react方法
			else
				reactions[i].React(this);
		}
	}
}
