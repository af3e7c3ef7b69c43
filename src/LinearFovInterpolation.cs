using UnityEngine;

internal class LinearFovInterpolation : ICameraAffector
{
 
    // This is the default value for all games.
    private const float _normalFov = 60;

    private Camera _camera;
    private float _startFov;
    private float _effectTime;
    private float _timer;
    private bool _done;

    public LinearFovInterpolation(float startFov, float effectTime)
    {
        _done = false;
        _startFov = startFov;
        _effectTime = effectTime;
    }

    public bool Done
    {
        set
        {
            _done = value;
        }
        get
        {
            return _done;
        }
    }

    public void Start(Camera camera)
    {
        _camera = camera;
        _camera.fieldOfView = _startFov;
        _timer = 0;
    }

    /// <summary>
    /// The first third of effectTime runs at full speed, and the rest at half speed. So with
    /// effectTime 3 it takes 1 s plus 4 s = 5 s of real time.
    /// </summary>
    public void Update()
    {
        // Hold on to fov for effectTime * 0.33f.
        // then interpolate to normal fov with half the speed as it came to this value.    
        if (_timer < _effectTime * 0.33f)
        {
            _timer += Time.deltaTime;
        }
        else
        {
            _timer += Time.deltaTime * 0.5f;
        }

        // Clamping keeps normTimer at 0 or above, so the last frame lands exactly on the normal
        // fov.
        if (_timer > _effectTime)
        {
            _timer = _effectTime;
            Done = true;
        }

        // The start fov set in Start is held until the hold time is over.
        if (_timer >= _effectTime * 0.33f)
        {
            _camera.fieldOfView = CurrentFov();
        }
    }

    /// <summary>
    /// Used once the hold is over: at normTimer 0.67 the sine term is sin(0.45 pi), about 0.99 of
    /// the offset, so it goes on from the start fov. Halfway (normTimer 0.5) it is sin(pi/4), about
    /// 0.71 of the offset. At the end it is sin(0), back to normal.
    /// </summary>
    private float CurrentFov()
    {
        float normTimer = 1 - _timer / _effectTime;

        // interpolate the fov
        float normVal = Mathf.Sin(normTimer * normTimer * Mathf.PI);
        // Get the fov delta.
        float fovDelta = normVal * (_startFov - _normalFov);

        return fovDelta + _normalFov;     
    }
}
