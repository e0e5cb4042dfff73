/*
 * Holds a player's animated sprite parts (head, body, accessory, dandelion) plus walk and booster
 * objects, and swaps their animation clips and positions per character. Clip sets and offsets come
 * from ActorOffsetCtrl, keyed by character id and index. Each Change method either appends the new
 * clips to the sprite's current ones or replaces them, then plays a clip whose name is built from
 * the character name, grade and index. ResetClip empties the clip arrays so that later appends
 * start from nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
	public tk2dAnimatedSprite Acc      = null;
	public tk2dAnimatedSprite Dandelion = null;
	public tk2dAnimatedSprite Head    = null;
	public tk2dAnimatedSprite Body    = null;
	public GameObject EffectWalk      = null;

	public GameObject BoosterActor    = null;
	public GameObject BoosterEffect   = null;


	public PlayerInfo()
	{
	}

	public void ResetClip()
	{
		if( Head != null )
		{
			Head.anim.clips = new tk2dSpriteAnimationClip[0];
		}

		if( Body != null )
		{
			Body.anim.clips = new tk2dSpriteAnimationClip[0];
		}

		if( Acc != null )
		{
			Acc.anim.clips = new tk2dSpriteAnimationClip[0];
		}
	}

	/// <summary>
	/// Ids 1 to 5 map to the prefixes used in clip names. Any other id yields null, which string
	/// concatenation turns into an empty prefix.
	/// </summary>
	public string GetCharName( int id )
	{
		switch( id )
		{
			case 1 : return "Cat";
			case 2 : return "Ele";
			case 3 : return "Bear";
			case 4 : return "Rud";
			case 5 : return "Rab";
		}
		return null;
	}

	public ActorData GetActorData( int id, int index )
	{
		// Keys are built as "P"+id and "_"+index; for example, id 2 and index 1 give "P2" and
		// "_1".
		ActorData data =  ActorOffsetCtrl.GetInstance().GetActorData( "P"+id,"_"+index );
		if( data == null) return null;
		return data;
	}

	public ACCData GetAccData( int id )
	{
		ACCData data =  ActorOffsetCtrl.GetInstance().GetAccData( "P"+id );
		if( data == null) return null;
		return data;
	}

	/// <summary>
	/// Returns a new array holding all of listClip1 followed by all of listClip2, so 3 and 2 clips
	/// give 5. Neither input array is changed.
	/// </summary>
	private tk2dSpriteAnimationClip[] ChangeClip( tk2dSpriteAnimationClip[] listClip1, tk2dSpriteAnimationClip[] listClip2 )
	{
		tk2dSpriteAnimationClip[] listClip = new tk2dSpriteAnimationClip[listClip1.Length+listClip2.Length];
		int nCount = 0;
		for( int i = 0; i < listClip1.Length; i ++ )
		{
			listClip[nCount++] = listClip1[i];
		}

		for( int i = 0; i < listClip2.Length; i ++ )
		{
			listClip[nCount++] = listClip2[i];
		}

		return listClip;
	}

	public void ChangeHead( int id, int grade, int index, bool isAdd = true )
	{
		ActorData data = GetActorData(id,index);
		if( data != null )
		{
			if( isAdd )
			{
				Head.anim.clips = ChangeClip( Head.anim.clips, data.SpriteAni.clips );
			}
			else
			{
				Head.anim.clips = data.SpriteAni.clips;
			}
			// Example: id 1, grade 2, index 3 plays "Cat_Face_3_2".
			Head.Play( GetCharName(id)+"_Face_"+index+"_"+grade, 0.0f );

			// 위치 조정
			Head.transform.localPosition = new Vector3( data.Head.x, data.Head.y, Head.transform.localPosition.z );
		}
	}

	public void ChangeBody( int id, int grade,  int index, bool isAdd = true )
	{
		ActorData data = GetActorData(id,index);
		if( data != null )
		{
			if( isAdd )
			{
				Body.anim.clips = ChangeClip( Body.anim.clips, data.SpriteAni.clips );
			}
			else
			{
				Body.anim.clips = data.SpriteAni.clips;
			}

			// The body clip name uses only id and index; grade does not affect it.
			Body.Play( GetCharName(id)+"_Idle_"+index, 0.0f );

			// 위치 조정
			Body.transform.localPosition = new Vector3( data.Body.x, data.Body.y, Body.transform.localPosition.z );
		}
	}

	public void ChangeAcc( int id, int grade, int index, bool isAdd = true )
	{
		ACCData data = GetAccData(id);

		if( data != null )
		{
			if( isAdd )
			{
				Acc.anim.clips = ChangeClip( Acc.anim.clips, data.SpriteAni.clips );
			}
			else
			{
				Acc.anim.clips = data.SpriteAni.clips;
			}

			Acc.Play( GetCharName(id)+"_Acc_"+grade+"_"+index );

			// 위치 조정
			switch( grade )
			{
				// Grade picks the offset table: 1 uses Offset, 2 uses Offset_B and 3 uses
				// Offset_A. Index is 1-based into that table, and any other grade leaves the
				// position unchanged.
				case 1 :
					Acc.transform.localPosition = new Vector3( data.Offset[index-1].x, data.Offset[index-1].y, Acc.transform.localPosition.z );
					break;
				case 2 :
					Acc.transform.localPosition = new Vector3( data.Offset_B[index-1].x, data.Offset_B[index-1].y, Acc.transform.localPosition.z );
					break;
				case 3 :
					Acc.transform.localPosition = new Vector3( data.Offset_A[index-1].x, data.Offset_A[index-1].y, Acc.transform.localPosition.z );
					break;
			}
		}
	}

	public void ChaangeDandelion( int grade, int id )
	{
		// Example: grade 2 and id 4 play "Dan_2_4_Idle".
		Dandelion.Play( "Dan_" + grade + "_" + id + "_Idle" );
	}
}
