/*
 * Drives two camera transforms from Update. MainAxis glides toward a target set by Move. ShakeAxis
 * hops between random local offsets after Shake, then settles back at the rest x and y recorded in
 * Start. The component stays enabled only while a move or a shake is running: whichever finishes
 * last disables it, and Move or Shake re-enable it.
 */
using UnityEngine;

public class CameraControl:MonoBehaviour
{
	public float MoveSpeed=10f;
	public float SnapDistance=0.25f;

	public Transform MainAxis;
	public Transform ShakeAxis;

	Vector3 _newPosition;
	float _currentMoveSpeed;
	bool _isShaking=false;
	int _shakeCount;
	float _shakeIntensity;
	float _shakeSpeed;
	float _baseX;
	float _baseY;
	Vector3 _nextShakePosition;
	public bool IsMoving { get; private set; }

	public static CameraControl instance;

	void Start()
	{
		instance=this;
		_baseX=ShakeAxis.localPosition.x;
		_baseY=ShakeAxis.localPosition.y;
	}
	void Update()
	{
		if(IsMoving)
		{
			MainAxis.position=Vector3.MoveTowards(MainAxis.position,_newPosition,Time.deltaTime*_currentMoveSpeed);
			// Only x and y are compared. Once within SnapDistance, the axis jumps onto the target
			// instead of crawling the last bit.
			if(Vector2.Distance(MainAxis.position,_newPosition)<SnapDistance)
			{
				MainAxis.position=_newPosition;
				IsMoving=false;
				if(!_isShaking)
				{
					enabled=false;
				}
			}
		}

		if(_isShaking)
		{
			ShakeAxis.localPosition=Vector3.MoveTowards(ShakeAxis.localPosition,_nextShakePosition,Time.deltaTime*_shakeSpeed);

			// Each time the shake axis comes within a fifth of the intensity of its target, one
			// shake is used up. Shake(0.5f, 3, s) visits two random points, at counts 3 and 2,
			// then heads to rest at count 1 and snaps there at 0.
			if(Vector2.Distance(ShakeAxis.localPosition,_nextShakePosition)<(_shakeIntensity/5))
			{
				_shakeCount--;
				if(_shakeCount<=0)
				{
					_isShaking=false;
					ShakeAxis.localPosition=new Vector3(_baseX,_baseY,ShakeAxis.localPosition.z);
					if(!IsMoving)
					{
						enabled=false;
					}
				}
				else if(_shakeCount<=1)
				{
					_nextShakePosition=new Vector3(_baseX,_baseY,ShakeAxis.localPosition.z);
				}
				else
				{
					DetermineNextShakePosition();
				}
			}
		}
	}

	public void Move(float x, float y, float speed=0)
	{
		// A speed of zero or less falls back to MoveSpeed for this move only.
		if(speed>0)
			_currentMoveSpeed=speed;
		else
			_currentMoveSpeed=MoveSpeed;
		// The target is an offset from this object's own position, not an absolute point.
		_newPosition=new Vector3(transform.position.x+x,transform.position.y+y,transform.position.z);
		IsMoving=true;
		enabled=true;
	}
	public void SetPosition(Vector2 position)
	{
		// This does not clear IsMoving, so a move still in progress carries on toward its earlier
		// target.
		Vector3 pos=new Vector3(position.x,position.y,MainAxis.position.z);
		MainAxis.position=pos;
	}

	public void Shake(float intensity, int shakes, float speed)
	{
		enabled=true;
		_isShaking=true;
		_shakeCount=shakes;
		_shakeIntensity=intensity;
		_shakeSpeed=speed;
		DetermineNextShakePosition();
	}

	void DetermineNextShakePosition()
	{
		_nextShakePosition=new Vector3(Random.Range(-_shakeIntensity,_shakeIntensity),Random.Range(-_shakeIntensity,_shakeIntensity),ShakeAxis.localPosition.z);
	}
}
