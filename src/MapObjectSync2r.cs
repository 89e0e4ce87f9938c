/*
 * Keeps a Rigidbody2D object in step between server and clients with Mirror. On the server,
 * update_SERVER_CheckSendSyncData is called from outside. It samples position, rotation and
 * velocities, and sends them by ClientRpc once the interval has passed and the object has changed
 * since the last send, or at once when the call is forced. Each client stores the received
 * snapshot and snaps straight to it on the first receipt or when forced; otherwise it records the
 * gap between its own pose and the snapshot. Update then closes that gap over
 * _timeToCloseClientOffsetGap seconds while copying the snapshot's velocities onto the body.
 */
using Mirror;
using System;
using UnityEngine;

public class MapObjectSync2r : NetworkBehaviour
{
    // Object synchronization component for 2D transform position, rotation and velocity.

    [Range(0.02f, 10)]
    [SerializeField] float _synchronizeInterval = 1f;

    /// <summary>
    /// Seconds over which a client blends away the gap to a new snapshot; 0 applies the whole gap
    /// on the first frame that blending runs.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField] float _timeToCloseClientOffsetGap = 0.2f;

    // Data that is received on the client and sent by client.
    public struct SyncData
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector2 Velocity;
        public float AngularVelocity;

        public SyncData(Vector3 position, Quaternion rotation, Vector2 velocity, float angularVelocity)
        {
            Position = position;
            Rotation = rotation;
            Velocity = velocity;
            AngularVelocity = angularVelocity;
        }
    }

    /// <summary>
    /// Time.time when the current gap was measured; the blend factor grows from this moment.
    /// </summary>
    float time_started_moving_clientOffsets;

    Rigidbody2D _rigidbody2D;
    /// <summary>
    /// Latest snapshot from the server; null until the first one arrives, and that first one is
    /// applied instantly.
    /// </summary>
    SyncData? _syncData = default;

    /// <summary>
    /// Server side: the earliest NetworkTime for the next unforced send, and the snapshot later
    /// states are compared against.
    /// </summary>
    double _nextSendTime = 0;
    SyncData _lastSentSyncData;

    float _lastReceivedTime = 0;

    /// <summary>
    /// Gap from the current position to the snapshot in x and y only, with z kept at 0; it shrinks
    /// as it is applied.
    /// </summary>
    Vector3 _clientPositionOffset; //In world space.
    Vector2 _clientVelocityOffset;
    /// <summary>
    /// Signed z-angle gap in degrees, kept within -180..180 by the wrap handling in
    /// setClientOffsets.
    /// </summary>
    float _clientRotationOffset;
    float _clientAngularVelocityOffset;

    private void Awake()
    {
        // Needs a Rigidbody2D on the same object, and GameMaster with its network master and sync
        // manager already set up when Awake runs; OnDestroy removes the entry again.
        _rigidbody2D = GetComponent<Rigidbody2D>();
        GameMaster.GM.getNetworkMaster().getNetworkObjectSyncManager().list_add_MapObjectSync2r(this);
    }


    private void Update()
    {
        // A host runs both sides but only sends, so its own object is never blended toward data it
        // sent itself.
        if (NetworkServer.active)
        {
            // Server will automatically send when appropriote.
        }
        else
        {
            MoveTowardsSyncDatas();
        }
    }

    private void MoveTowardsSyncDatas()
    {
        // Nothing to do before the first snapshot, or once position, rotation and both velocities
        // already match it.
        if (_syncData == null)
            return;

        if(SyncDataMatchesObject(_syncData.Value))
        {
            return;
        }
        else
        {
            float timeSinceUpdate = Time.time - _lastReceivedTime;

            MoveTowardsClientOffset();
        }
    }

    private void MoveTowardsClientOffset()
    {
        // Blending stops once both the position and rotation gaps are zero, which happens on the
        // frame lerpT reaches 1.
        if (!isClientTransformOffset())
            return;

        float time = Time.time - time_started_moving_clientOffsets;



        // Elapsed time is zero in the frame the gap was measured, so blending starts on the
        // following frame.
        if(time <= 0)
            return;

        float lerpT;
        if (_timeToCloseClientOffsetGap == 0)
        {
            lerpT = 1;
        }
        else
        {
            // Each frame moves by the fraction lerpT of what is still left, and lerpT rises
            // linearly with elapsed time, capped at 1. With a 0.2 s gap time and 4 units left,
            // after 0.05 s lerpT is 0.25, so the object moves 1 unit and 3 remain; from 0.2 s on,
            // the whole remainder is applied and the gap becomes exactly zero.
            lerpT = time / _timeToCloseClientOffsetGap;
        }

        if(lerpT > 1)
        {
            lerpT = 1;
        }

        // Built from a Vector2, so the z position is never changed.
        Vector3 stepAddtoMovement = new Vector2(_clientPositionOffset.x * lerpT, _clientPositionOffset.y * lerpT);
        _clientPositionOffset = _clientPositionOffset - stepAddtoMovement;
        transform.position += stepAddtoMovement;
        // The body is held at the snapshot's velocity on every frame while a gap remains.
        _rigidbody2D.velocity = _syncData.Value.Velocity;

        
        float stepAddtoRotatiton = _clientRotationOffset * lerpT;
        _clientRotationOffset = _clientRotationOffset - stepAddtoRotatiton;
        // Only z is written, so any x or y rotation is reset to zero.
        transform.localEulerAngles = Vector3.forward * (transform.localEulerAngles.z + stepAddtoRotatiton);
        _rigidbody2D.angularVelocity = _syncData.Value.AngularVelocity;

        // Set after the transform has been written directly instead of through the Rigidbody2D.
        GameManager.STATIC_BOOL_DO_Physics2D_SyncTransforms = true;
    }

    private bool isClientTransformOffset()
    {
        if (_clientPositionOffset != Vector3.zero)
            return true;

        if (_clientRotationOffset != 0)
            return true;

        return false;
    }

    // SERVER
    //========================================================================================
    // Server is the only one that should be executing this method.
    public void update_SERVER_CheckSendSyncData(bool isForceSync)
    {
        // Clients return at once; only an active server samples and sends.
        if (!NetworkServer.active)
            return;

        // A forced call skips both the interval and the change check.
        if (!isForceSync &&  NetworkTime.time < _nextSendTime)
        {
            return;
        }
        
        // An unforced send needs the object to differ from the last snapshot, so a resting object
        // stops sending once it has settled.
        if (!isForceSync && !isCanSendProperties(_lastSentSyncData))
        {
            return;
        }


        // Passed where a Vector2 is expected, so z is dropped.
        Vector3 velocity3 = new Vector3(_rigidbody2D.velocity.x, _rigidbody2D.velocity.y, 0f);
        float angularVelocity = _rigidbody2D.angularVelocity;

        _lastSentSyncData = new SyncData(gameObject.transform.position, gameObject.transform.rotation, velocity3, angularVelocity);
        // The interval restarts on every send, forced ones included.
        _nextSendTime = NetworkTime.time + _synchronizeInterval;
        RpcUpdateSyncDataReliable(_lastSentSyncData, isForceSync);
    }

    private bool isCanSendProperties(SyncData data)
    {
        // True means something has changed since the last send.
        bool isMatch = SyncDataMatchesObject(data);
        if (!isMatch)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool SyncDataMatchesObject(SyncData data)
    {
        // Velocity is compared only when position and rotation already match; a mismatch in either
        // makes the result false.
        bool positionRotationMatch = PositionMatches(data) && RotationMatches(data);
        bool velocityMatch = false;
        if(positionRotationMatch)
            velocityMatch = VelocityMatches(data);

        return positionRotationMatch && velocityMatch;
    }

    private bool PositionMatches(SyncData data)
    {
        // Unity's Vector3 == allows a tiny tolerance instead of exact equality.
        return FirstGearGames.Utilities.Objects.Transforms.GetPosition(this.transform) ==  data.Position;
    }
    private bool RotationMatches(SyncData data)
    {
       return FirstGearGames.Utilities.Maths.Quaternions.Near(FirstGearGames.Utilities.Objects.Transforms.GetRotation(this.transform), data.Rotation, 1);
    }
    private bool VelocityMatches(SyncData data)
    {
        // Exact float comparison of both linear and angular velocity.
        return _rigidbody2D.velocity == data.Velocity && _rigidbody2D.angularVelocity == data.AngularVelocity;
    }

    //CLIENT
    //========================================================================================

    // https://mirror-networking.com/docs/Guides/Communications/RemoteCalls.html
    [ClientRpc]
    private void RpcUpdateSyncDataReliable(SyncData data, bool isForceInstantSync)
    {
        // Mirror runs this on clients when the server calls it; on a host it also runs locally,
        // and ServerSyncDataReceived ignores that case.
        ServerSyncDataReceived(data, isForceInstantSync);
    }

    // Received data stored locally from server to be acted on.
    private void ServerSyncDataReceived(SyncData data, bool isForceInstantSync)
    {
        if (NetworkServer.active)
            return;

        // The first snapshot always snaps the object into place instead of blending from wherever
        // it spawned.
        if(_syncData == null)
        {
            isForceInstantSync = true;
        }

        _lastReceivedTime = Time.time;
        _syncData = data;
        if (isForceInstantSync)
        {
            forceInstantSync();
        }
        // After an instant sync the gaps measured here come out at zero or near it; otherwise they
        // hold the full distance still to cover, and the blend timer restarts.
        setClientOffsets();
    }

    private void forceInstantSync()
    {
        // Writes the full rotation, unlike the blend, which only moves z.
        transform.position = _syncData.Value.Position;
        _rigidbody2D.velocity = _syncData.Value.Velocity;
        transform.rotation = _syncData.Value.Rotation;
        _rigidbody2D.angularVelocity = _syncData.Value.AngularVelocity;

        GameManager.STATIC_BOOL_DO_Physics2D_SyncTransforms = true;
    }

    private void setClientOffsets()
    {
        time_started_moving_clientOffsets = Time.time;

        // Measured against the current transform, so any unfinished gap from the previous snapshot
        // is replaced, not added to.
        _clientPositionOffset = new Vector2(_syncData.Value.Position.x - transform.position.x, _syncData.Value.Position.y - transform.position.y);
        _clientVelocityOffset = new Vector2(_syncData.Value.Velocity.x - _rigidbody2D.velocity.x, _syncData.Value.Velocity.y - _rigidbody2D.velocity.y);

        // Euler z values lie in 0..360, so a raw difference above 180 means turning the other way
        // is shorter. Going from 350 to 10 gives 10 + 360 - 350 = 20, and going from 10 to 350
        // gives 350 - 370 = -20, instead of -340 and 340.
        if (Mathf.Abs(_syncData.Value.Rotation.eulerAngles.z - transform.eulerAngles.z) > 180) //Dont go in the wrong direction
        {
            if(transform.eulerAngles.z > _syncData.Value.Rotation.eulerAngles.z)
                _clientRotationOffset = _syncData.Value.Rotation.eulerAngles.z + 360 - transform.eulerAngles.z;
            else
                _clientRotationOffset = _syncData.Value.Rotation.eulerAngles.z - (transform.eulerAngles.z + 360);
        }
        else
        {
            _clientRotationOffset = _syncData.Value.Rotation.eulerAngles.z - transform.eulerAngles.z;
        }

        _clientAngularVelocityOffset = _syncData.Value.AngularVelocity - _rigidbody2D.angularVelocity;
    }
    private void OnDestroy()
    {
        // Undoes the registration made in Awake.
        GameMaster.GM.getNetworkMaster().getNetworkObjectSyncManager().list_remove_MapObjectSync2r(this);
    }
}
