/*
 * Keeps one persistent instance holding the player and enemy avatar sprites; each getter returns
 * the default sprite while its field is unset or cleared by a reset.
 */
using UnityEngine;

public class AvatarController : MonoBehaviour 
{
	public Sprite _defaultAvatar;
	
	private Sprite _avatar;
	private Sprite _enemyAvatar;
	
	public static AvatarController Instance { get; private set; }
	
	[HideInInspector]
	public Sprite Avatar
	{
		get { return !_avatar ? _defaultAvatar : _avatar; }
		set { _avatar = value; }
	}
	
	[HideInInspector]
	public Sprite EnemyAvatar
	{
		get { return !_enemyAvatar ? _defaultAvatar : _enemyAvatar; }
		set { _enemyAvatar = value; }
	}
	
	void Awake()
	{
		// The first instance becomes the singleton; later copies destroy their own object.
		if (!Instance)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	public void ResetAvatar()
	{
		_avatar = null;
	}
	
	public void ResetEnemyAvatar()
	{
		_enemyAvatar = null;
	}
}
