/*
 * Pairs a writer and a reader for each message, struct, enum and list type sent through Mirror's
 * NetworkWriter and NetworkReader. InitReadWriters stores every pair in the static Writer<T>.write
 * and Reader<T>.read slots before the first scene loads. Each writer emits fields in a fixed order
 * and its reader consumes them in that same order, because nothing in the byte stream names a
 * field, so both sides must change together. Class types such as Vector2_Serializable,
 * SavedMap_v4_packet and the MapData_v4 items start with a presence bool so that null survives the
 * trip, while structs are written without one. Enums travel as their cast int, except two that are
 * sent as one byte.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    /// <summary>
    /// Keeps no state of its own. The only shared state is the set of per-type delegate slots that
    /// InitReadWriters fills, so each method here can be called directly or reached through
    /// Mirror's generic Write&lt;T&gt;/Read&lt;T&gt; once registration has run.
    /// </summary>
    public static class GeneratedNetworkCode
    {
        /// <summary>
        /// This message type and the next three carry no fields on the wire. The writer emits zero
        /// bytes and the reader consumes none and returns the default value, so only the framing
        /// the caller puts around the body tells the receiver which message arrived.
        /// </summary>
        public static TimeSnapshotMessage _Read_TimeSnapshotMessage(NetworkReader reader) { return default; }
        public static void _Write_TimeSnapshotMessage(NetworkWriter writer, TimeSnapshotMessage value) { }

        public static ReadyMessage _Read_ReadyMessage(NetworkReader reader) { return default; }
        public static void _Write_ReadyMessage(NetworkWriter writer, ReadyMessage value) { }

        public static NotReadyMessage _Read_NotReadyMessage(NetworkReader reader) { return default; }
        public static void _Write_NotReadyMessage(NetworkWriter writer, NotReadyMessage value) { }

        public static AddPlayerMessage _Read_AddPlayerMessage(NetworkReader reader) { return default; }
        public static void _Write_AddPlayerMessage(NetworkWriter writer, AddPlayerMessage value) { }

        /// <summary>
        /// Fields are read in the order sceneName, sceneOperation, customHandling, which matches
        /// _Write_SceneMessage. C# runs object-initializer assignments top to bottom, so reordering
        /// these lines changes the wire format and misreads every later field.
        /// </summary>
        public static SceneMessage _Read_SceneMessage(NetworkReader reader)
        {
            return new SceneMessage
            {
                sceneName = reader.ReadString(),
                sceneOperation = _Read_SceneOperation(reader),
                customHandling = reader.ReadBool()
            };
        }
        /// <summary>
        /// One byte is read and cast straight to the enum with no range check, so a byte value that
        /// names no member still comes through as that numeric enum value.
        /// </summary>
        public static SceneOperation _Read_SceneOperation(NetworkReader reader) { return (SceneOperation)reader.ReadByte(); }
        /// <summary>
        /// A scene message on the wire is the string with WriteString's own framing, then one byte
        /// for the operation, then one byte for the bool.
        /// </summary>
        public static void _Write_SceneMessage(NetworkWriter writer, SceneMessage value)
        {
            writer.WriteString(value.sceneName);
            _Write_SceneOperation(writer, value.sceneOperation);
            writer.WriteBool(value.customHandling);
        }
        /// <summary>
        /// The value is narrowed to a single byte to match the one-byte read above. In C#'s default
        /// unchecked context, any value above 255 would keep only its low 8 bits.
        /// </summary>
        public static void _Write_SceneOperation(NetworkWriter writer, SceneOperation value) { writer.WriteByte((byte)value); }

        /// <summary>
        /// The header is netId (4 bytes), componentIndex (1) and functionHash (2), followed by the
        /// size-prefixed payload: seven fixed bytes before the argument data. RpcMessage uses the
        /// identical layout, so only the type the caller reads as tells the two apart.
        /// </summary>
        public static CommandMessage _Read_CommandMessage(NetworkReader reader)
        {
            return new CommandMessage
            {
                netId = reader.ReadUInt(),
                componentIndex = reader.ReadByte(),
                functionHash = reader.ReadUShort(),
                payload = reader.ReadArraySegmentAndSize()
            };
        }
        /// <summary>
        /// Writes in the netId, componentIndex, functionHash, payload order the reader expects.
        /// componentIndex goes out through WriteByte, so a component index can only range from 0 to
        /// 255.
        /// </summary>
        public static void _Write_CommandMessage(NetworkWriter writer, CommandMessage value)
        {
            writer.WriteUInt(value.netId);
            writer.WriteByte(value.componentIndex);
            writer.WriteUShort(value.functionHash);
            writer.WriteArraySegmentAndSize(value.payload);
        }

        /// <summary>
        /// Uses the same four fields in the same order as CommandMessage, and the payload size
        /// prefix again marks where the message ends.
        /// </summary>
        public static RpcMessage _Read_RpcMessage(NetworkReader reader)
        {
            return new RpcMessage
            {
                netId = reader.ReadUInt(),
                componentIndex = reader.ReadByte(),
                functionHash = reader.ReadUShort(),
                payload = reader.ReadArraySegmentAndSize()
            };
        }
        public static void _Write_RpcMessage(NetworkWriter writer, RpcMessage value)
        {
            writer.WriteUInt(value.netId);
            writer.WriteByte(value.componentIndex);
            writer.WriteUShort(value.functionHash);
            writer.WriteArraySegmentAndSize(value.payload);
        }

        /// <summary>
        /// Wire order is netId, isLocalPlayer, isOwner, sceneId, assetId, position, rotation,
        /// scale, payload. Here isLocalPlayer comes ahead of isOwner, whereas ChangeOwnerMessage
        /// puts isOwner first, so the flag order differs between the two messages.
        /// </summary>
        public static SpawnMessage _Read_SpawnMessage(NetworkReader reader)
        {
            return new SpawnMessage
            {
                netId = reader.ReadUInt(),
                isLocalPlayer = reader.ReadBool(),
                isOwner = reader.ReadBool(),
                sceneId = reader.ReadULong(),
                assetId = reader.ReadUInt(),
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                scale = reader.ReadVector3(),
                payload = reader.ReadArraySegmentAndSize()
            };
        }
        /// <summary>
        /// sceneId is a full 8-byte ulong while assetId is a 4-byte uint. The trailing payload
        /// carries its own size so the reader knows where the message ends.
        /// </summary>
        public static void _Write_SpawnMessage(NetworkWriter writer, SpawnMessage value)
        {
            writer.WriteUInt(value.netId);
            writer.WriteBool(value.isLocalPlayer);
            writer.WriteBool(value.isOwner);
            writer.WriteULong(value.sceneId);
            writer.WriteUInt(value.assetId);
            writer.WriteVector3(value.position);
            writer.WriteQuaternion(value.rotation);
            writer.WriteVector3(value.scale);
            writer.WriteArraySegmentAndSize(value.payload);
        }

        /// <summary>
        /// Reads netId, then isOwner, then isLocalPlayer, matching _Write_ChangeOwnerMessage just
        /// below. Both flags are single bytes, so swapping the two ReadBool calls would not shift
        /// any later data but would silently exchange the flags.
        /// </summary>
        public static ChangeOwnerMessage _Read_ChangeOwnerMessage(NetworkReader reader)
            {
                return new ChangeOwnerMessage
                {
                    netId = reader.ReadUInt(),
                    isOwner = reader.ReadBool(),
                    isLocalPlayer = reader.ReadBool()
                };
            }
            public static void _Write_ChangeOwnerMessage(NetworkWriter writer, ChangeOwnerMessage value)
            {
                writer.WriteUInt(value.netId);
                writer.WriteBool(value.isOwner);
                writer.WriteBool(value.isLocalPlayer);
            }

        /// <summary>
        /// This is another pair of field-less messages. Nothing is written, and the reader returns
        /// the default value without touching the stream.
        /// </summary>
        public static ObjectSpawnStartedMessage _Read_ObjectSpawnStartedMessage(NetworkReader reader) { return default; }
        public static void _Write_ObjectSpawnStartedMessage(NetworkWriter writer, ObjectSpawnStartedMessage value) { }

        public static ObjectSpawnFinishedMessage _Read_ObjectSpawnFinishedMessage(NetworkReader reader) { return default; }
        public static void _Write_ObjectSpawnFinishedMessage(NetworkWriter writer, ObjectSpawnFinishedMessage value) { }

        /// <summary>
        /// Only the 4-byte netId travels. ObjectHideMessage below uses exactly the same one-field
        /// layout.
        /// </summary>
        public static ObjectDestroyMessage _Read_ObjectDestroyMessage(NetworkReader reader)
        {
            return new ObjectDestroyMessage
            {
                netId = reader.ReadUInt()
            };
        }
        public static void _Write_ObjectDestroyMessage(NetworkWriter writer, ObjectDestroyMessage value) { writer.WriteUInt(value.netId); }

        public static ObjectHideMessage _Read_ObjectHideMessage(NetworkReader reader)
        {
            return new ObjectHideMessage
            {
                netId = reader.ReadUInt()
            };
        }
        public static void _Write_ObjectHideMessage(NetworkWriter writer, ObjectHideMessage value) { writer.WriteUInt(value.netId); }

        /// <summary>
        /// The netId is followed by a size-prefixed payload. The payload bytes are not interpreted
        /// here; they are passed on as a segment in the message.
        /// </summary>
        public static EntityStateMessage _Read_EntityStateMessage(NetworkReader reader)
        {
            return new EntityStateMessage
            {
                netId = reader.ReadUInt(),
                payload = reader.ReadArraySegmentAndSize()
            };
        }
        public static void _Write_EntityStateMessage(NetworkWriter writer, EntityStateMessage value)
        {
            writer.WriteUInt(value.netId);
            writer.WriteArraySegmentAndSize(value.payload);
        }

        /// <summary>
        /// Two doubles make 16 bytes: localTime, then predictedTimeAdjusted, read back in that
        /// order by the writer's counterpart below.
        /// </summary>
        public static NetworkPingMessage _Read_NetworkPingMessage(NetworkReader reader)
        {
            return new NetworkPingMessage
            {
                localTime = reader.ReadDouble(),
                predictedTimeAdjusted = reader.ReadDouble()
            };
        }
        public static void _Write_NetworkPingMessage(NetworkWriter writer, NetworkPingMessage value)
        {
            writer.WriteDouble(value.localTime);
            writer.WriteDouble(value.predictedTimeAdjusted);
        }

        /// <summary>
        /// Three doubles make 24 bytes, in the order localTime, predictionErrorUnadjusted,
        /// predictionErrorAdjusted. The trailing comma after the last initializer is legal C# and
        /// has no effect.
        /// </summary>
        public static NetworkPongMessage _Read_NetworkPongMessage(NetworkReader reader)
        {
            return new NetworkPongMessage
            {
                localTime = reader.ReadDouble(),
                predictionErrorUnadjusted = reader.ReadDouble(),
                predictionErrorAdjusted = reader.ReadDouble(),
            };
        }
        public static void _Write_NetworkPongMessage(NetworkWriter writer, NetworkPongMessage value)
        {
            writer.WriteDouble(value.localTime);
            writer.WriteDouble(value.predictionErrorUnadjusted);
            writer.WriteDouble(value.predictionErrorAdjusted);
        }

        /// <summary>
        /// Position, Velocity and AngularVelocity are written as three Vector3 values, with the
        /// Quaternion rotation after the position. AngularVelocity is a full Vector3 here, unlike
        /// MapObjectSync2r.SyncData, which sends a Vector2 velocity and a single float for angular
        /// velocity.
        /// </summary>
        public static void _Write_ReactivePhysicsObject2r_SyncData(NetworkWriter writer, ReactivePhysicsObject2r.SyncData value)
            {
                writer.WriteVector3(value.Position);
                writer.WriteQuaternion(value.Rotation);
                writer.WriteVector3(value.Velocity);
                writer.WriteVector3(value.AngularVelocity);
            }
            /// <summary>
            /// Reads the four fields in the writer's order. InitReadWriters registers this method
            /// for the nested SyncData type, so Read&lt;ReactivePhysicsObject2r.SyncData&gt;
            /// resolves to it.
            /// </summary>
            public static ReactivePhysicsObject2r.SyncData _Read_ReactivePhysicsObject2r_SyncData(NetworkReader reader)
            {
                return new ReactivePhysicsObject2r.SyncData
                {
                    Position = reader.ReadVector3(),
                    Rotation = reader.ReadQuaternion(),
                    Velocity = reader.ReadVector3(),
                    AngularVelocity = reader.ReadVector3()
                };
            }

        /// <summary>
        /// The layout is the NetworkIdentity in its WriteNetworkIdentity encoding, a separate uint
        /// netID, two floats for the local position, the connection type as a 4-byte int, then one
        /// byte each for the fixture x and y. The fixture coordinates are bytes, so each ranges
        /// from 0 to 255.
        /// </summary>
        public static void _Write_Struct_GrappleHook_Connected_to_object(NetworkWriter writer, Struct_GrappleHook_Connected_to_object value)
            {
                writer.WriteNetworkIdentity(value.networkIdentity);
                writer.WriteUInt(value.netID_connected_to_object);
                writer.WriteFloat(value.localPosition_x);
                writer.WriteFloat(value.localPosition_y);
                // The enum goes through the helper below rather than a direct WriteInt, so the
                // reader's matching helper must keep the same 4-byte width or the two fixture
                // bytes will be misread.
                _Write_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type(writer, value.enum_GrapplingHook_is_connected_to_type);
                writer.WriteByte(value.shipFixture_x);
                writer.WriteByte(value.shipFixture_y);
            }

            public static void _Write_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type(NetworkWriter writer, Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type value) { writer.WriteInt((int)value); }

            /// <summary>
            /// Fields come back in exact writer order. The enum helper consumes 4 bytes between the
            /// second float and the two fixture bytes.
            /// </summary>
            public static Struct_GrappleHook_Connected_to_object _Read_Struct_GrappleHook_Connected_to_object(NetworkReader reader)
            {
                return new Struct_GrappleHook_Connected_to_object
                {
                    networkIdentity = reader.ReadNetworkIdentity(),
                    netID_connected_to_object = reader.ReadUInt(),
                    localPosition_x = reader.ReadFloat(),
                    localPosition_y = reader.ReadFloat(),
                    enum_GrapplingHook_is_connected_to_type = _Read_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type(reader),
                    shipFixture_x = reader.ReadByte(),
                    shipFixture_y = reader.ReadByte()
                };
            }

            /// <summary>
            /// The int is cast to the enum without a check, so values that name no member pass
            /// through unchanged.
            /// </summary>
            public static Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type _Read_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type(NetworkReader reader) { return (Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type)reader.ReadInt(); }

        /// <summary>
        /// Two floats for the Vector2 position are followed by the destroy type as a 4-byte int, 12
        /// bytes in all.
        /// </summary>
        public static void _Write_Struct_Projectile_MineDeployer_DestroyedPosition_and_type(NetworkWriter writer, Struct_Projectile_MineDeployer_DestroyedPosition_and_type value)
            {
                writer.WriteVector2(value.projectileDestroyedPosition);
                _Write_Enum_Projectile_MineDeployerMine_DestroyType(writer, value.enum_Projectile_MineDeployerMine_DestroyType);
            }

            public static void _Write_Enum_Projectile_MineDeployerMine_DestroyType(NetworkWriter writer, Enum_Projectile_MineDeployerMine_DestroyType value) { writer.WriteInt((int)value); }
            public static void _Write_Enum_Projectile_MineDeployerMine_State(NetworkWriter writer, Enum_Projectile_MineDeployerMine_State value) { writer.WriteInt((int)value); }

            /// <summary>
            /// Six bytes: the targeted ship's uint netID, then the x and y fixture positions as one
            /// byte each.
            /// </summary>
            public static void _Write_Struct_Projectile_MineDeployerMine_TargetedObject(NetworkWriter writer, Struct_Projectile_MineDeployerMine_TargetedObject value)
            {
                writer.WriteUInt(value.targeted_ship_netID);
                writer.WriteByte(value.targeted_fixture_pos_x);
                writer.WriteByte(value.targeted_fixture_pos_y);
            }

            /// <summary>
            /// Reverses the destroyed-position writer: the Vector2 first, then the int-backed
            /// destroy type read through its helper.
            /// </summary>
            public static Struct_Projectile_MineDeployer_DestroyedPosition_and_type _Read_Struct_Projectile_MineDeployer_DestroyedPosition_and_type(NetworkReader reader)
            {
                return new Struct_Projectile_MineDeployer_DestroyedPosition_and_type
                {
                    projectileDestroyedPosition = reader.ReadVector2(),
                    enum_Projectile_MineDeployerMine_DestroyType = _Read_Enum_Projectile_MineDeployerMine_DestroyType(reader)
                };
            }
            /// <summary>
            /// Both mine enums are read as 4-byte ints and cast without a range check, matching
            /// their WriteInt writers above.
            /// </summary>
            public static Enum_Projectile_MineDeployerMine_DestroyType _Read_Enum_Projectile_MineDeployerMine_DestroyType(NetworkReader reader) { return (Enum_Projectile_MineDeployerMine_DestroyType)reader.ReadInt(); }
            public static Enum_Projectile_MineDeployerMine_State _Read_Enum_Projectile_MineDeployerMine_State(NetworkReader reader) { return (Enum_Projectile_MineDeployerMine_State)reader.ReadInt(); }

            public static Struct_Projectile_MineDeployerMine_TargetedObject _Read_Struct_Projectile_MineDeployerMine_TargetedObject(NetworkReader reader)
            {
                return new Struct_Projectile_MineDeployerMine_TargetedObject
                {
                    targeted_ship_netID = reader.ReadUInt(),
                    targeted_fixture_pos_x = reader.ReadByte(),
                    targeted_fixture_pos_y = reader.ReadByte()
                };
            }

        /// <summary>
        /// Every weapon-settings writer begins with the shared base block, so the first 15 bytes of
        /// each have the same shape. BurstLaser adds one short, giving 17 bytes in all.
        /// </summary>
        public static void _Write_Struct_Networked_ServerSettings_Weapon_BurstLaser(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_BurstLaser value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteShort(value.projectile_damage);
            }
            /// <summary>
            /// This is 15 bytes: aim cone angle (short, 2), pickup flag (1), starting weapons
            /// (byte, 1), magazine capacity (byte, 1), ammo recharge time (float, 4), time between
            /// shots (float, 4), max projectiles deployed (short, 2). That is 2+1+1+1+4+4+2 = 15.
            /// Starting weapons and magazine capacity are bytes, so each stays within 0 to 255.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_BaseSettings value)
            {
                writer.WriteShort(value.aimCone_angle_in_degrees);
                writer.WriteBool(value.is_weapon_item_pickup);
                writer.WriteByte(value.number_of_starting_weapons);
                writer.WriteByte(value.magazine_capacity);
                writer.WriteFloat(value.recharge_ammo_time);
                writer.WriteFloat(value.time_between_shots);
                writer.WriteShort(value.max_number_of_projectiles_deployed_per_weapon);
            }

            /// <summary>
            /// The base block is followed by explosion damage (2), damage radius (2), impulse power
            /// as a full int (4) and impulse radius (2): 15+2+2+4+2 = 25 bytes.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_MissileLauncher(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_MissileLauncher value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteShort(value.projectile_explosion_damage);
                writer.WriteShort(value.projectile_explosion_damage_radius);
                writer.WriteInt(value.projectile_explosion_impulse_power);
                writer.WriteShort(value.projectile_explosion_impulse_radius);
            }

            /// <summary>
            /// The base block is followed by an int explosion damage and a short radius: 15+4+2 =
            /// 21 bytes.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_IONCannon(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_IONCannon value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteInt(value.projectile_ION_Explosion_Damage);
                writer.WriteShort(value.projectile_ION_Explosion_damageRadius);
            }

            /// <summary>
            /// This is also 21 bytes, with an int then a short after the base block, the same shape
            /// as the IONCannon settings. The bytes themselves do not say which weapon they belong
            /// to, so the type chosen at the call site decides how they are read.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteInt(value.projectile_beam_damage);
                writer.WriteShort(value.projectile_max_beam_length);
            }

            /// <summary>
            /// The base block is followed by a float fuse time, then four shorts for duration,
            /// damage radius, pull radius and pull power: 15+4+4×2 = 27 bytes.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_BlackHoleBomb value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteFloat(value.projectile_time_before_exploding_into_black_hole);
                writer.WriteShort(value.blackHole_duration);
                writer.WriteShort(value.blackHole_damage_radius);
                writer.WriteShort(value.blackHole_pull_radius);
                writer.WriteShort(value.blackHole_pull_power);
            }

            /// <summary>
            /// The base block is followed by two bools, a short velocity, a float time alive, then
            /// four shorts: 15+1+1+2+4+4×2 = 33 bytes. Velocity, hold time, line distance, pull
            /// power and break force are shorts, so each is limited to -32768..32767.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_GrapplingHook(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_GrapplingHook value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteBool(value.can_hook_ships);
                writer.WriteBool(value.is_penetrate_enemy_shields);
                writer.WriteShort(value.grappling_hook_projectile_velocity);
                writer.WriteFloat(value.max_projectile_time_alive_before_hitting_something);
                writer.WriteShort(value.max_grappling_hook_hold_time_after_hitting_something);
                writer.WriteShort(value.grappling_line_max_distance);
                writer.WriteShort(value.grappling_line_pull_power);
                writer.WriteShort(value.grappling_line_break_force);
            }

            /// <summary>
            /// The base block is followed by three bools, an int mine health, six shorts from
            /// activation time through explosion radius, an int impulse power and a short impulse
            /// radius: 15+3+4+12+4+2 = 40 bytes.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_MineDeployer_HE value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteBool(value.is_seek_and_pursue_friendlies);
                writer.WriteBool(value.is_explode_when_colliding_with_friendlies);
                writer.WriteBool(value.is_mine_ignoring_enemy_shield_generator_shields);
                writer.WriteInt(value.mine_health);
                writer.WriteShort(value.mine_time_before_activation);
                writer.WriteShort(value.mine_deploy_velocity);
                writer.WriteShort(value.mine_seeking_distance);
                writer.WriteShort(value.mine_seeking_velocity);
                writer.WriteShort(value.mine_explosion_damage);
                writer.WriteShort(value.mine_explosion_damage_radius);
                writer.WriteInt(value.mine_explosion_impulse_power);
                writer.WriteShort(value.mine_explosion_impulse_radius);
            }

            /// <summary>
            /// This shares its leading fields with the HE mine: base block, three bools, int health
            /// and four shorts. It then ends with two shorts for ION damage and radius and has no
            /// impulse fields: 15+3+4+8+4 = 34 bytes. The two layouts diverge after
            /// mine_seeking_velocity.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_MineDeployer_ION value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteBool(value.is_seek_and_pursue_friendlies);
                writer.WriteBool(value.is_explode_when_colliding_with_friendlies);
                writer.WriteBool(value.is_mine_ignoring_enemy_shield_generator_shields);
                writer.WriteInt(value.mine_health);
                writer.WriteShort(value.mine_time_before_activation);
                writer.WriteShort(value.mine_deploy_velocity);
                writer.WriteShort(value.mine_seeking_distance);
                writer.WriteShort(value.mine_seeking_velocity);
                writer.WriteShort(value.mine_ION_explosion_damage);
                writer.WriteShort(value.mine_ION_explosion_damage_radius);
            }

            /// <summary>
            /// The base block is followed by two shorts, a byte fragment count and two more shorts:
            /// 15+2+2+1+2+2 = 24 bytes. The fragment count is a byte, so it ranges from 0 to 255.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_FlakCannon(NetworkWriter writer, Struct_Networked_ServerSettings_Weapon_FlakCannon value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteShort(value.projectile_damage_before_detonating);
                writer.WriteShort(value.projectile_detonation_distance);
                writer.WriteByte(value.projectile_number_of_fragments);
                writer.WriteShort(value.projectile_fragments_spread_angle);
                writer.WriteShort(value.projectile_fragment_damage);
            }

            /// <summary>
            /// This is 24 bytes in all (15 base + 1 + 4 + 4), the same total as FlakCannon, so a
            /// swapped reader would also not throw. The type is taken from the pelverio namespace,
            /// while the other weapon settings are not.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(NetworkWriter writer, pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster value)
            {
                _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings(writer, value.baseSettings);
                writer.WriteBool(value.is_friendly_fire);
                writer.WriteInt(value.shockwave_size);
                writer.WriteInt(value.shockwave_push_power);
            }

            /// <summary>
            /// baseSettings is read first through the base reader, which consumes its 15 bytes
            /// before projectile_damage. The top-to-bottom order of the initializer is what keeps
            /// this in step with the writer.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_BurstLaser _Read_Struct_Networked_ServerSettings_Weapon_BurstLaser(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_BurstLaser
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_damage = reader.ReadShort()
                };
            }
            /// <summary>
            /// Reads the 15-byte base block in writer order. Every per-weapon reader calls this
            /// before its own fields, so a change here shifts the layout of every weapon together.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_BaseSettings _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_BaseSettings
                {
                    aimCone_angle_in_degrees = reader.ReadShort(),
                    is_weapon_item_pickup = reader.ReadBool(),
                    number_of_starting_weapons = reader.ReadByte(),
                    magazine_capacity = reader.ReadByte(),
                    recharge_ammo_time = reader.ReadFloat(),
                    time_between_shots = reader.ReadFloat(),
                    max_number_of_projectiles_deployed_per_weapon = reader.ReadShort()
                };
            }

            /// <summary>
            /// Consumes 25 bytes: the base block, two shorts, an int and a short, in that order.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_MissileLauncher _Read_Struct_Networked_ServerSettings_Weapon_MissileLauncher(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_MissileLauncher
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_explosion_damage = reader.ReadShort(),
                    projectile_explosion_damage_radius = reader.ReadShort(),
                    projectile_explosion_impulse_power = reader.ReadInt(),
                    projectile_explosion_impulse_radius = reader.ReadShort()
                };
            }

            /// <summary>
            /// Reads the int damage before the short radius, matching the IONCannon writer's
            /// 4-then-2 byte order.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_IONCannon _Read_Struct_Networked_ServerSettings_Weapon_IONCannon(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_IONCannon
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_ION_Explosion_Damage = reader.ReadInt(),
                    projectile_ION_Explosion_damageRadius = reader.ReadShort()
                };
            }

            /// <summary>
            /// Reads the int beam damage, then the short max length, 21 bytes in all.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam _Read_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_beam_damage = reader.ReadInt(),
                    projectile_max_beam_length = reader.ReadShort()
                };
            }

            /// <summary>
            /// Reads the float fuse time first, then four shorts, 27 bytes in all.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_BlackHoleBomb _Read_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_BlackHoleBomb
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_time_before_exploding_into_black_hole = reader.ReadFloat(),
                    blackHole_duration = reader.ReadShort(),
                    blackHole_damage_radius = reader.ReadShort(),
                    blackHole_pull_radius = reader.ReadShort(),
                    blackHole_pull_power = reader.ReadShort()
                };
            }

            /// <summary>
            /// The two bools come straight after the base block, then the short, float and four
            /// shorts the writer uses, 33 bytes in all.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_GrapplingHook _Read_Struct_Networked_ServerSettings_Weapon_GrapplingHook(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_GrapplingHook
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    can_hook_ships = reader.ReadBool(),
                    is_penetrate_enemy_shields = reader.ReadBool(),
                    grappling_hook_projectile_velocity = reader.ReadShort(),
                    max_projectile_time_alive_before_hitting_something = reader.ReadFloat(),
                    max_grappling_hook_hold_time_after_hitting_something = reader.ReadShort(),
                    grappling_line_max_distance = reader.ReadShort(),
                    grappling_line_pull_power = reader.ReadShort(),
                    grappling_line_break_force = reader.ReadShort()
                };
            }

            /// <summary>
            /// Consumes 40 bytes. mine_explosion_impulse_power is read as an int between two
            /// shorts, mirroring the writer.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_MineDeployer_HE _Read_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_MineDeployer_HE
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    is_seek_and_pursue_friendlies = reader.ReadBool(),
                    is_explode_when_colliding_with_friendlies = reader.ReadBool(),
                    is_mine_ignoring_enemy_shield_generator_shields = reader.ReadBool(),
                    mine_health = reader.ReadInt(),
                    mine_time_before_activation = reader.ReadShort(),
                    mine_deploy_velocity = reader.ReadShort(),
                    mine_seeking_distance = reader.ReadShort(),
                    mine_seeking_velocity = reader.ReadShort(),
                    mine_explosion_damage = reader.ReadShort(),
                    mine_explosion_damage_radius = reader.ReadShort(),
                    mine_explosion_impulse_power = reader.ReadInt(),
                    mine_explosion_impulse_radius = reader.ReadShort()
                };
            }

            /// <summary>
            /// Consumes 34 bytes and stops after the two ION shorts. Although the opening fields
            /// match the HE layout, the two readers consume different totals.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_MineDeployer_ION _Read_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_MineDeployer_ION
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    is_seek_and_pursue_friendlies = reader.ReadBool(),
                    is_explode_when_colliding_with_friendlies = reader.ReadBool(),
                    is_mine_ignoring_enemy_shield_generator_shields = reader.ReadBool(),
                    mine_health = reader.ReadInt(),
                    mine_time_before_activation = reader.ReadShort(),
                    mine_deploy_velocity = reader.ReadShort(),
                    mine_seeking_distance = reader.ReadShort(),
                    mine_seeking_velocity = reader.ReadShort(),
                    mine_ION_explosion_damage = reader.ReadShort(),
                    mine_ION_explosion_damage_radius = reader.ReadShort()
                };
            }

            /// <summary>
            /// Reads the fragment count as a single byte between two pairs of shorts, 24 bytes in
            /// all.
            /// </summary>
            public static Struct_Networked_ServerSettings_Weapon_FlakCannon _Read_Struct_Networked_ServerSettings_Weapon_FlakCannon(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Weapon_FlakCannon
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    projectile_damage_before_detonating = reader.ReadShort(),
                    projectile_detonation_distance = reader.ReadShort(),
                    projectile_number_of_fragments = reader.ReadByte(),
                    projectile_fragments_spread_angle = reader.ReadShort(),
                    projectile_fragment_damage = reader.ReadShort()
                };
            }

            /// <summary>
            /// Constructs the pelverio type. The bool friendly-fire flag is read before the two
            /// ints, as in the writer.
            /// </summary>
            public static pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster _Read_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(NetworkReader reader)
            {
                return new pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster
                {
                    baseSettings = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings(reader),
                    is_friendly_fire = reader.ReadBool(),
                    shockwave_size = reader.ReadInt(),
                    shockwave_push_power = reader.ReadInt()
                };
            }

        /// <summary>
        /// This is 14 bytes: a double game time (8), a float capture progress (4), and one byte per
        /// team for players on the point, so each team count stays within 0 to 255.
        /// </summary>
        public static void _Write_Struct_CaptureThePoint_PointCaptureData(NetworkWriter writer, Struct_CaptureThePoint_PointCaptureData value)
            {
                writer.WriteDouble(value.gameTime_structUpdated);
                writer.WriteFloat(value.point_captureProgress);
                writer.WriteByte(value.numberOfTeam1PlayersOnPoint);
                writer.WriteByte(value.numberOfTeam2PlayersOnPoint);
            }
            public static Struct_CaptureThePoint_PointCaptureData _Read_Struct_CaptureThePoint_PointCaptureData(NetworkReader reader)
            {
                return new Struct_CaptureThePoint_PointCaptureData
                {
                    gameTime_structUpdated = reader.ReadDouble(),
                    point_captureProgress = reader.ReadFloat(),
                    numberOfTeam1PlayersOnPoint = reader.ReadByte(),
                    numberOfTeam2PlayersOnPoint = reader.ReadByte()
                };
            }

                /// <summary>
                /// Vector2_Serializable is a reference type here, so a presence bool comes first. A
                /// null value is just false (1 byte); otherwise it is true plus the x and y floats
                /// (1+4+4 = 9 bytes). Every MapData_v4 field of this type goes through this method,
                /// so each carries its own flag.
                /// </summary>
                public static void _Write_Vector2_Serializable(NetworkWriter writer, Vector2_Serializable value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    writer.WriteFloat(value.x);
                    writer.WriteFloat(value.y);
                }
                /// <summary>
                /// If the flag byte is false, the method returns null without reading further.
                /// Otherwise it builds a new instance from two floats in x, y order; the trailing
                /// comma after y changes nothing.
                /// </summary>
                public static Vector2_Serializable _Read_Vector2_Serializable(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new Vector2_Serializable
                    {
                        x = reader.ReadFloat(),
                        y = reader.ReadFloat(),
                    };
                }

            /// <summary>
            /// Two ulongs make 16 bytes: playerID, then shipID.
            /// </summary>
            public static void _Write_SelectedShipStruct(NetworkWriter writer, SelectedShipStruct value)
            {
                writer.WriteULong(value.playerID);
                writer.WriteULong(value.shipID);
            }

            /// <summary>
            /// Sent as a 4-byte int. The reader below casts it back without checking that it names
            /// a member.
            /// </summary>
            public static void _Write_ENUM_PLAYER_TYPE(NetworkWriter writer, ENUM_PLAYER_TYPE value) { writer.WriteInt((int)value); }

            /// <summary>
            /// The three pelverio enums below are each sent as a 4-byte int and read back with
            /// ReadInt.
            /// </summary>
            public static void _Write_pelverio_ENUM_Bot_Difficulty_Setting(NetworkWriter writer, pelverio.ENUM_Bot_Difficulty_Setting value) { writer.WriteInt((int)value); }
            public static void _Write_pelverio_ENUM_BOT_ENTITY_TYPE(NetworkWriter writer, pelverio.ENUM_BOT_ENTITY_TYPE value) { writer.WriteInt((int)value); }
            public static void _Write_pelverio_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(NetworkWriter writer, pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning value) { writer.WriteInt((int)value); }
            public static SelectedShipStruct _Read_SelectedShipStruct(NetworkReader reader)
            {
                return new SelectedShipStruct
                {
                    playerID = reader.ReadULong(),
                    shipID = reader.ReadULong()
                };
            }

            public static ENUM_PLAYER_TYPE _Read_ENUM_PLAYER_TYPE(NetworkReader reader) { return (ENUM_PLAYER_TYPE)reader.ReadInt(); }

            public static pelverio.ENUM_Bot_Difficulty_Setting _Read_pelverio_ENUM_Bot_Difficulty_Setting(NetworkReader reader) { return (pelverio.ENUM_Bot_Difficulty_Setting)reader.ReadInt(); }
            public static pelverio.ENUM_BOT_ENTITY_TYPE _Read_pelverio_ENUM_BOT_ENTITY_TYPE(NetworkReader reader) { return (pelverio.ENUM_BOT_ENTITY_TYPE)reader.ReadInt(); }
            public static pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning _Read_pelverio_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning(NetworkReader reader) { return (pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning)reader.ReadInt(); }

            /// <summary>
            /// Five bytes: the bool flag, then the float time spent outside the bounds.
            /// </summary>
            public static void _Write_Struct_IsShipOutsideMapBounds(NetworkWriter writer, Struct_IsShipOutsideMapBounds value)
            {
                writer.WriteBool(value.isOutsideMapBounds);
                writer.WriteFloat(value.time_counter_timeSpentOutsideMapBounds);
            }
            public static Struct_IsShipOutsideMapBounds _Read_Struct_IsShipOutsideMapBounds(NetworkReader reader)
            {
                return new Struct_IsShipOutsideMapBounds
                {
                    isOutsideMapBounds = reader.ReadBool(),
                    time_counter_timeSpentOutsideMapBounds = reader.ReadFloat()
                };
            }

            /// <summary>
            /// Two bytes, fixture index then weapon ID. The reader sits before its writer in the
            /// class, but both use the same order.
            /// </summary>
            public static Struct_WeaponFixtureWeaponID _Read_Struct_WeaponFixtureWeaponID(NetworkReader reader)
            {
                return new Struct_WeaponFixtureWeaponID
                {
                    weaponFixtureIndex = reader.ReadByte(),
                    weaponFixtureWeaponID = reader.ReadByte()
                };
            }
            /// <summary>
            /// Writes weaponFixtureIndex before weaponFixtureWeaponID, the order the reader above
            /// consumes.
            /// </summary>
            public static void _Write_Struct_WeaponFixtureWeaponID(NetworkWriter writer, Struct_WeaponFixtureWeaponID value)
            {
                writer.WriteByte(value.weaponFixtureIndex);
                writer.WriteByte(value.weaponFixtureWeaponID);
            }

            /// <summary>
            /// Seven bytes: generator index (byte), new health percentage (byte), damage flag
            /// (bool) and the float angle. The percentage travels as a byte, so any value written
            /// must fit in 0 to 255.
            /// </summary>
            public static Struct_ShipShieldGeneratorShieldHealth _Read_Struct_ShipShieldGeneratorShieldHealth(NetworkReader reader)
            {
                return new Struct_ShipShieldGeneratorShieldHealth
                {
                    shieldGeneratorIndexInList = reader.ReadByte(),
                    new_shieldHealthPercentage = reader.ReadByte(),
                    did_take_damage = reader.ReadBool(),
                    angle_tookMostDamageFromAngle = reader.ReadFloat()
                };
            }
            public static void _Write_Struct_ShipShieldGeneratorShieldHealth(NetworkWriter writer, Struct_ShipShieldGeneratorShieldHealth value)
            {
                writer.WriteByte(value.shieldGeneratorIndexInList);
                writer.WriteByte(value.new_shieldHealthPercentage);
                writer.WriteBool(value.did_take_damage);
                writer.WriteFloat(value.angle_tookMostDamageFromAngle);
            }

        /// <summary>
        /// Both directions hand off to Mirror's WriteList and ReadList, which frame the element
        /// count. Each byte element goes through the Writer&lt;byte&gt; and Reader&lt;byte&gt;
        /// slots set at the top of InitReadWriters.
        /// </summary>
        public static void _Write_List_1_System_Byte(NetworkWriter writer, List<byte> value) { writer.WriteList<byte>(value); }
        public static List<byte> _Read_List_1_System_Byte(NetworkReader reader) { return reader.ReadList<byte>(); }

        /// <summary>
        /// Six bools, one byte each, in the order forward, reverse, strafe right, strafe left,
        /// rotate right, rotate left, which the reader below repeats.
        /// </summary>
        public static void _Write_Struct_ShipMovementStruct(NetworkWriter writer, Struct_ShipMovementStruct value)
            {
                writer.WriteBool(value.isMoveForward);
                writer.WriteBool(value.isMoveReverse);
                writer.WriteBool(value.isMoveStrafeRight);
                writer.WriteBool(value.isMoveStrafeLeft);
                writer.WriteBool(value.isMoveRotateRight);
                writer.WriteBool(value.isMoveRotateLeft);
            }
            public static Struct_ShipMovementStruct _Read_Struct_ShipMovementStruct(NetworkReader reader)
            {
                return new Struct_ShipMovementStruct
                {
                    isMoveForward = reader.ReadBool(),
                    isMoveReverse = reader.ReadBool(),
                    isMoveStrafeRight = reader.ReadBool(),
                    isMoveStrafeLeft = reader.ReadBool(),
                    isMoveRotateRight = reader.ReadBool(),
                    isMoveRotateLeft = reader.ReadBool()
                };
            }

            /// <summary>
            /// Reads playerID (ulong), the name string, team number (byte), three bools, and a byte
            /// difficulty. Difficulty is a raw byte in this struct, while the separate writer for
            /// pelverio.ENUM_Bot_Difficulty_Setting uses a wider encoding, so the two are not
            /// interchangeable on the wire.
            /// </summary>
            public static Struct_MultiplayerLobbyPlayer _Read_Struct_MultiplayerLobbyPlayer(NetworkReader reader)
            {
                return new Struct_MultiplayerLobbyPlayer
                {
                    playerID = reader.ReadULong(),
                    playerName = reader.ReadString(),
                    playerTeamNumber = reader.ReadByte(),
                    isReady = reader.ReadBool(),
                    hasReceivedMap = reader.ReadBool(),
                    is_BOT = reader.ReadBool(),
                    bot_difficulty_setting = reader.ReadByte()
                };
            }
            public static void _Write_Struct_MultiplayerLobbyPlayer(NetworkWriter writer, Struct_MultiplayerLobbyPlayer value)
            {
                writer.WriteULong(value.playerID);
                writer.WriteString(value.playerName);
                writer.WriteByte(value.playerTeamNumber);
                writer.WriteBool(value.isReady);
                writer.WriteBool(value.hasReceivedMap);
                writer.WriteBool(value.is_BOT);
                writer.WriteByte(value.bot_difficulty_setting);
            }

        /// <summary>
        /// Position is a Vector3 and Rotation a Quaternion, but Velocity is a Vector2 and
        /// AngularVelocity a single float, a smaller layout than ReactivePhysicsObject2r.SyncData.
        /// </summary>
        public static void _Write_MapObjectSync2r_SyncData(NetworkWriter writer, MapObjectSync2r.SyncData value)
            {
                writer.WriteVector3(value.Position);
                writer.WriteQuaternion(value.Rotation);
                writer.WriteVector2(value.Velocity);
                writer.WriteFloat(value.AngularVelocity);
            }
            /// <summary>
            /// Velocity comes back as a Vector2 and AngularVelocity as a float, in the writer's
            /// order.
            /// </summary>
            public static MapObjectSync2r.SyncData _Read_MapObjectSync2r_SyncData(NetworkReader reader)
            {
                return new MapObjectSync2r.SyncData
                {
                    Position = reader.ReadVector3(),
                    Rotation = reader.ReadQuaternion(),
                    Velocity = reader.ReadVector2(),
                    AngularVelocity = reader.ReadFloat()
                };
            }

            /// <summary>
            /// A null packet writes only a false flag. Otherwise the order is: true flag, ulong id,
            /// name and description strings, int build version, long edit time, editor name string,
            /// three bytes for preview version and the two team spawn counts, mapSize with its own
            /// flag, byte game mode, optional int and float, and the playable bool.
            /// </summary>
            public static void _Write_SavedMap_v4_packet(NetworkWriter writer, SavedMap_v4_packet value)
            {
                if (value == null)
                {
                    writer.WriteBool(false);
                    return;
                }
                writer.WriteBool(true);
                writer.WriteULong(value.mapID);
                writer.WriteString(value.mapName);
                writer.WriteString(value.mapDescription);
                writer.WriteInt(value.mapBuildVersionNumber);
                writer.WriteLong(value.unixTime_lastTimeEdited);
                writer.WriteString(value.last_edited_by_playerName);
                writer.WriteByte(value.supported_mapPreview_version);
                writer.WriteByte(value.numberOfTeam1SpawnPoints);
                writer.WriteByte(value.numberOfTeam2SpawnPoints);
                _Write_Vector2_Serializable(writer, value.mapSize);
                writer.WriteByte(value.gameModeType);
                writer.WriteInt(value.map_optional_intValue1);
                writer.WriteFloat(value.map_optional_floatValue1);
                writer.WriteBool(value.isMapPlayable);
                // The ten lists follow in a fixed order that _Read_SavedMap_v4_packet repeats.
                // Each list writer leaves item encoding to the matching item writer through its
                // Writer<T>.write slot.
                _Write_List_1_MapData_v4_CreateShipArea(writer, value.list_MapData_v4_CreateShipArea);
                _Write_List_1_MapData_v4_OuterMapBorder(writer, value.list_MapData_v4_OuterMapBorder);
                _Write_List_1_MapData_v4_MapBorder(writer, value.list_MapData_v4_MapBorder);
                _Write_List_1_MapData_v4_OutsideMapBoundsArea(writer, value.list_MapData_v4_OutsideMapBoundsArea);
                _Write_List_1_MapData_v4_SpawnArea(writer, value.list_MapData_v4_SpawnArea);
                _Write_List_1_MapData_v4_ShipSpawnPoint(writer, value.list_MapData_v4_ShipSpawnPoint);
                _Write_List_1_MapData_v4_TeamShield(writer, value.list_MapData_v4_TeamShield);
                _Write_List_1_MapData_v4_TerrainRedirector(writer, value.list_MapData_v4_TerrainRedirector);
                _Write_List_1_MapData_v4_DynamicTerrainObject(writer, value.list_MapData_v4_DynamicTerrainObject);
                _Write_List_1_MapData_v4_PowerupSpawnArea(writer, value.list_MapData_v4_PowerupSpawnArea);
            }

            /// <summary>
            /// Item writing is left to WriteList, which reaches _Write_MapData_v4_CreateShipArea
            /// through the Writer&lt;MapData_v4_CreateShipArea&gt; slot set in InitReadWriters.
            /// </summary>
            public static void _Write_List_1_MapData_v4_CreateShipArea(NetworkWriter writer, List<MapData_v4_CreateShipArea> value) { writer.WriteList<MapData_v4_CreateShipArea>(value); }
                /// <summary>
                /// Worked size: a non-null item with a non-null start position is 1 flag + 9 for
                /// the position + 4 ushorts (8) + 1 layer byte = 19 bytes. With a null position,
                /// the nested false flag alone stands in, giving 1+1+8+1 = 11.
                /// </summary>
                public static void _Write_MapData_v4_CreateShipArea(NetworkWriter writer, MapData_v4_CreateShipArea value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.createShipAreaStartPosition);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_OuterMapBorder(NetworkWriter writer, List<MapData_v4_OuterMapBorder> value) { writer.WriteList<MapData_v4_OuterMapBorder>(value); }
                /// <summary>
                /// Writes position, rotation, border width, offset and the collider point list,
                /// then the four ushort IDs and editor layer byte that end every MapData_v4 item
                /// here.
                /// </summary>
                public static void _Write_MapData_v4_OuterMapBorder(NetworkWriter writer, MapData_v4_OuterMapBorder value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    writer.WriteFloat(value.borderWidth);
                    _Write_Vector2_Serializable(writer, value.offset);
                    // The collider points go out as a list whose items each carry their own
                    // presence flag from _Write_Vector2_Serializable.
                    _Write_List_1_Vector2_Serializable(writer, value.list_colliderPoints);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            /// <summary>
            /// Each point in the list is written through the Writer&lt;Vector2_Serializable&gt;
            /// slot, so a null entry in the list becomes a single false byte.
            /// </summary>
            public static void _Write_List_1_Vector2_Serializable(NetworkWriter writer, List<Vector2_Serializable> value) { writer.WriteList<Vector2_Serializable>(value); }

            public static void _Write_List_1_MapData_v4_MapBorder(NetworkWriter writer, List<MapData_v4_MapBorder> value) { writer.WriteList<MapData_v4_MapBorder>(value); }
                /// <summary>
                /// The layout is byte-for-byte the same as the outer border writer, and only the C#
                /// type differs. The list's position inside the map packet decides which type the
                /// bytes become.
                /// </summary>
                public static void _Write_MapData_v4_MapBorder(NetworkWriter writer, MapData_v4_MapBorder value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    writer.WriteFloat(value.borderWidth);
                    _Write_Vector2_Serializable(writer, value.offset);
                    _Write_List_1_Vector2_Serializable(writer, value.list_colliderPoints);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_OutsideMapBoundsArea(NetworkWriter writer, List<MapData_v4_OutsideMapBoundsArea> value) { writer.WriteList<MapData_v4_OutsideMapBoundsArea>(value); }
                /// <summary>
                /// Two Vector2_Serializable motion values sit around rotation and angular velocity.
                /// Then come layer, team and three optional values, then collider offset and size
                /// before the ID tail. Team number is a byte here, while spawn areas, spawn points
                /// and team shields send it as a short.
                /// </summary>
                public static void _Write_MapData_v4_OutsideMapBoundsArea(NetworkWriter writer, MapData_v4_OutsideMapBoundsArea value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    writer.WriteFloat(value.angularVelocity);
                    _Write_Vector2_Serializable(writer, value.linearVelocity);
                    writer.WriteByte(value.redirector_layerID);
                    writer.WriteByte(value.teamNumber);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    _Write_Vector2_Serializable(writer, value.colliderOffset);
                    _Write_Vector2_Serializable(writer, value.colliderSize);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_SpawnArea(NetworkWriter writer, List<MapData_v4_SpawnArea> value) { writer.WriteList<MapData_v4_SpawnArea>(value); }
                /// <summary>
                /// Writes position, float rotation, team number and size as shorts, then the
                /// optional byte, int and float, and then the shared ID tail.
                /// </summary>
                public static void _Write_MapData_v4_SpawnArea(NetworkWriter writer, MapData_v4_SpawnArea value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.spawnAreaPosition);
                    writer.WriteFloat(value.spawnAreaRotation);
                    writer.WriteShort(value.spawnAreaTeamNumber);
                    writer.WriteShort(value.spawnAreaSize);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_ShipSpawnPoint(NetworkWriter writer, List<MapData_v4_ShipSpawnPoint> value) { writer.WriteList<MapData_v4_ShipSpawnPoint>(value); }
                /// <summary>
                /// Like the spawn area, but with a spawn point number ahead of the team number and
                /// an extra disable flag before the optional values.
                /// </summary>
                public static void _Write_MapData_v4_ShipSpawnPoint(NetworkWriter writer, MapData_v4_ShipSpawnPoint value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    writer.WriteShort(value.spawnPointNumber);
                    writer.WriteShort(value.teamNumber);
                    writer.WriteBool(value.isDisableColliderAndVisuals);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_TeamShield(NetworkWriter writer, List<MapData_v4_TeamShield> value) { writer.WriteList<MapData_v4_TeamShield>(value); }
                /// <summary>
                /// The shape fields (position, rotation, scale, width-or-radius, height) come
                /// before the short team number. Motion (angular velocity and velocity) follows,
                /// then the layer, optional values and ID tail.
                /// </summary>
                public static void _Write_MapData_v4_TeamShield(NetworkWriter writer, MapData_v4_TeamShield value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    _Write_Vector2_Serializable(writer, value.scale);
                    writer.WriteFloat(value.widthOrRadius);
                    writer.WriteFloat(value.height);
                    writer.WriteShort(value.teamNumber);
                    writer.WriteFloat(value.angularVelocity);
                    _Write_Vector2_Serializable(writer, value.velocity);
                    writer.WriteByte(value.redirector_layerID);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_TerrainRedirector(NetworkWriter writer, List<MapData_v4_TerrainRedirector> value) { writer.WriteList<MapData_v4_TerrainRedirector>(value); }
                /// <summary>
                /// Uses the team shield's shape block without its team and motion fields: position,
                /// rotation, scale, width and height, then the layer, optional values and ID tail.
                /// </summary>
                public static void _Write_MapData_v4_TerrainRedirector(NetworkWriter writer, MapData_v4_TerrainRedirector value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    _Write_Vector2_Serializable(writer, value.scale);
                    writer.WriteFloat(value.width);
                    writer.WriteFloat(value.height);
                    writer.WriteByte(value.redirector_layerID);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_DynamicTerrainObject(NetworkWriter writer, List<MapData_v4_DynamicTerrainObject> value) { writer.WriteList<MapData_v4_DynamicTerrainObject>(value); }
                /// <summary>
                /// Starts with the short TERRAIN_TYPE and the capture-point flag before any
                /// geometry, and carries two optional floats. The capture-point ID byte is written
                /// whether or not the flag is set.
                /// </summary>
                public static void _Write_MapData_v4_DynamicTerrainObject(NetworkWriter writer, MapData_v4_DynamicTerrainObject value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    writer.WriteShort(value.TERRAIN_TYPE);
                    writer.WriteBool(value.isCaptureThePoint_Point);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    _Write_Vector2_Serializable(writer, value.scale);
                    writer.WriteFloat(value.angularVelocity);
                    _Write_Vector2_Serializable(writer, value.velocity);
                    writer.WriteByte(value.captureThePoint_PointID);
                    writer.WriteByte(value.redirector_layerID);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteFloat(value.optional_float_value2);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            public static void _Write_List_1_MapData_v4_PowerupSpawnArea(NetworkWriter writer, List<MapData_v4_PowerupSpawnArea> value) { writer.WriteList<MapData_v4_PowerupSpawnArea>(value); }
                /// <summary>
                /// Leads with the spawn-area type byte. The group number byte sits between scale
                /// and angular velocity, and like the dynamic terrain object it carries two
                /// optional floats.
                /// </summary>
                public static void _Write_MapData_v4_PowerupSpawnArea(NetworkWriter writer, MapData_v4_PowerupSpawnArea value)
                {
                    if (value == null)
                    {
                        writer.WriteBool(false);
                        return;
                    }
                    writer.WriteBool(true);
                    writer.WriteByte(value.powerUpSpawnArea_type);
                    _Write_Vector2_Serializable(writer, value.position);
                    writer.WriteFloat(value.rotation);
                    _Write_Vector2_Serializable(writer, value.scale);
                    writer.WriteByte(value.powerUpSpawnAreaGroupNumber);
                    writer.WriteFloat(value.angularVelocity);
                    _Write_Vector2_Serializable(writer, value.linearVelocity);
                    writer.WriteByte(value.redirector_layerID);
                    writer.WriteByte(value.optional_byte_value1);
                    writer.WriteInt(value.optional_int_value1);
                    writer.WriteFloat(value.optional_float_value1);
                    writer.WriteFloat(value.optional_float_value2);
                    writer.WriteUShort(value.mapObject_prefab_category_ID);
                    writer.WriteUShort(value.mapObject_prefab_ID);
                    writer.WriteUShort(value.mapObject_world_ID);
                    writer.WriteUShort(value.parent_mapObject_world_ID);
                    writer.WriteByte(value.mapEditorLayer);
                }

            /// <summary>
            /// Reads the fields in exactly the writer's order. Object-initializer assignments run
            /// top to bottom, so moving any line here shifts every later field, including all ten
            /// lists.
            /// </summary>
            public static SavedMap_v4_packet _Read_SavedMap_v4_packet(NetworkReader reader)
            {
                // A false flag means the writer saw null, so the method returns null at once and
                // consumes nothing more.
                if (!reader.ReadBool()) return null;
                return new SavedMap_v4_packet
                {
                    mapID = reader.ReadULong(),
                    mapName = reader.ReadString(),
                    mapDescription = reader.ReadString(),
                    mapBuildVersionNumber = reader.ReadInt(),
                    unixTime_lastTimeEdited = reader.ReadLong(),
                    last_edited_by_playerName = reader.ReadString(),
                    supported_mapPreview_version = reader.ReadByte(),
                    numberOfTeam1SpawnPoints = reader.ReadByte(),
                    numberOfTeam2SpawnPoints = reader.ReadByte(),
                    mapSize = _Read_Vector2_Serializable(reader),
                    gameModeType = reader.ReadByte(),
                    map_optional_intValue1 = reader.ReadInt(),
                    map_optional_floatValue1 = reader.ReadFloat(),
                    isMapPlayable = reader.ReadBool(),
                    list_MapData_v4_CreateShipArea = _Read_List_1_MapData_v4_CreateShipArea(reader),
                    list_MapData_v4_OuterMapBorder = _Read_List_1_MapData_v4_OuterMapBorder(reader),
                    list_MapData_v4_MapBorder = _Read_List_1_MapData_v4_MapBorder(reader),
                    list_MapData_v4_OutsideMapBoundsArea = _Read_List_1_MapData_v4_OutsideMapBoundsArea(reader),
                    list_MapData_v4_SpawnArea = _Read_List_1_MapData_v4_SpawnArea(reader),
                    list_MapData_v4_ShipSpawnPoint = _Read_List_1_MapData_v4_ShipSpawnPoint(reader),
                    list_MapData_v4_TeamShield = _Read_List_1_MapData_v4_TeamShield(reader),
                    list_MapData_v4_TerrainRedirector = _Read_List_1_MapData_v4_TerrainRedirector(reader),
                    list_MapData_v4_DynamicTerrainObject = _Read_List_1_MapData_v4_DynamicTerrainObject(reader),
                    list_MapData_v4_PowerupSpawnArea = _Read_List_1_MapData_v4_PowerupSpawnArea(reader)
                };
            }

            /// <summary>
            /// ReadList resolves each item through the Reader&lt;MapData_v4_CreateShipArea&gt;
            /// slot, so individual entries come back null wherever their flag was false.
            /// </summary>
            public static List<MapData_v4_CreateShipArea> _Read_List_1_MapData_v4_CreateShipArea(NetworkReader reader) { return reader.ReadList<MapData_v4_CreateShipArea>(); }
                /// <summary>
                /// The nested position is read through its own flag before the four ushorts,
                /// matching the writer. The trailing comma in the initializer is harmless.
                /// </summary>
                public static MapData_v4_CreateShipArea _Read_MapData_v4_CreateShipArea(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_CreateShipArea
                    {
                        createShipAreaStartPosition = _Read_Vector2_Serializable(reader),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_OuterMapBorder> _Read_List_1_MapData_v4_OuterMapBorder(NetworkReader reader) { return reader.ReadList<MapData_v4_OuterMapBorder>(); }
                /// <summary>
                /// Reads the collider point list between the offset and the ushort IDs. The list's
                /// length comes from the stream, not from any field here.
                /// </summary>
                public static MapData_v4_OuterMapBorder _Read_MapData_v4_OuterMapBorder(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_OuterMapBorder
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        borderWidth = reader.ReadFloat(),
                        offset = _Read_Vector2_Serializable(reader),
                        list_colliderPoints = _Read_List_1_Vector2_Serializable(reader),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            /// <summary>
            /// ReadList rebuilds the list through the Vector2_Serializable reader, so entries
            /// written as null come back as null.
            /// </summary>
            public static List<Vector2_Serializable> _Read_List_1_Vector2_Serializable(NetworkReader reader) { return reader.ReadList<Vector2_Serializable>(); }

            public static List<MapData_v4_MapBorder> _Read_List_1_MapData_v4_MapBorder(NetworkReader reader) { return reader.ReadList<MapData_v4_MapBorder>(); }
                /// <summary>
                /// Performs the same reads as the outer border reader, into a MapData_v4_MapBorder.
                /// </summary>
                public static MapData_v4_MapBorder _Read_MapData_v4_MapBorder(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_MapBorder
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        borderWidth = reader.ReadFloat(),
                        offset = _Read_Vector2_Serializable(reader),
                        list_colliderPoints = _Read_List_1_Vector2_Serializable(reader),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_OutsideMapBoundsArea> _Read_List_1_MapData_v4_OutsideMapBoundsArea(NetworkReader reader) { return reader.ReadList<MapData_v4_OutsideMapBoundsArea>(); }
                /// <summary>
                /// Team number is read as a single byte for this type, matching its writer.
                /// </summary>
                public static MapData_v4_OutsideMapBoundsArea _Read_MapData_v4_OutsideMapBoundsArea(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_OutsideMapBoundsArea
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        angularVelocity = reader.ReadFloat(),
                        linearVelocity = _Read_Vector2_Serializable(reader),
                        redirector_layerID = reader.ReadByte(),
                        teamNumber = reader.ReadByte(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        colliderOffset = _Read_Vector2_Serializable(reader),
                        colliderSize = _Read_Vector2_Serializable(reader),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_SpawnArea> _Read_List_1_MapData_v4_SpawnArea(NetworkReader reader) { return reader.ReadList<MapData_v4_SpawnArea>(); }
                /// <summary>
                /// Team number and size come back as shorts, read between the float rotation and
                /// the optional byte.
                /// </summary>
                public static MapData_v4_SpawnArea _Read_MapData_v4_SpawnArea(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_SpawnArea
                    {
                        spawnAreaPosition = _Read_Vector2_Serializable(reader),
                        spawnAreaRotation = reader.ReadFloat(),
                        spawnAreaTeamNumber = reader.ReadShort(),
                        spawnAreaSize = reader.ReadShort(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_ShipSpawnPoint> _Read_List_1_MapData_v4_ShipSpawnPoint(NetworkReader reader) { return reader.ReadList<MapData_v4_ShipSpawnPoint>(); }
                /// <summary>
                /// The disable flag is read after the team number and before the optional byte, as
                /// written.
                /// </summary>
                public static MapData_v4_ShipSpawnPoint _Read_MapData_v4_ShipSpawnPoint(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_ShipSpawnPoint
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        spawnPointNumber = reader.ReadShort(),
                        teamNumber = reader.ReadShort(),
                        isDisableColliderAndVisuals = reader.ReadBool(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_TeamShield> _Read_List_1_MapData_v4_TeamShield(NetworkReader reader) { return reader.ReadList<MapData_v4_TeamShield>(); }
                /// <summary>
                /// Team number is read as a short after height and before angular velocity, as in
                /// the writer.
                /// </summary>
                public static MapData_v4_TeamShield _Read_MapData_v4_TeamShield(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_TeamShield
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        scale = _Read_Vector2_Serializable(reader),
                        widthOrRadius = reader.ReadFloat(),
                        height = reader.ReadFloat(),
                        teamNumber = reader.ReadShort(),
                        angularVelocity = reader.ReadFloat(),
                        velocity = _Read_Vector2_Serializable(reader),
                        redirector_layerID = reader.ReadByte(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte(),
                    };
                }

            public static List<MapData_v4_TerrainRedirector> _Read_List_1_MapData_v4_TerrainRedirector(NetworkReader reader) { return reader.ReadList<MapData_v4_TerrainRedirector>(); }
                /// <summary>
                /// Reads width and height as separate floats after scale, then the layer, optional
                /// values and ID tail.
                /// </summary>
                public static MapData_v4_TerrainRedirector _Read_MapData_v4_TerrainRedirector(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_TerrainRedirector
                    {
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        scale = _Read_Vector2_Serializable(reader),
                        width = reader.ReadFloat(),
                        height = reader.ReadFloat(),
                        redirector_layerID = reader.ReadByte(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte()
                    };
                }

            public static List<MapData_v4_DynamicTerrainObject> _Read_List_1_MapData_v4_DynamicTerrainObject(NetworkReader reader) { return reader.ReadList<MapData_v4_DynamicTerrainObject>(); }
                /// <summary>
                /// TERRAIN_TYPE is read before the flag and before any geometry, and both optional
                /// floats are read before the ID tail.
                /// </summary>
                public static MapData_v4_DynamicTerrainObject _Read_MapData_v4_DynamicTerrainObject(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_DynamicTerrainObject
                    {
                        TERRAIN_TYPE = reader.ReadShort(),
                        isCaptureThePoint_Point = reader.ReadBool(),
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        scale = _Read_Vector2_Serializable(reader),
                        angularVelocity = reader.ReadFloat(),
                        velocity = _Read_Vector2_Serializable(reader),
                        captureThePoint_PointID = reader.ReadByte(),
                        redirector_layerID = reader.ReadByte(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        optional_float_value2 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte()
                    };
                }

            public static List<MapData_v4_PowerupSpawnArea> _Read_List_1_MapData_v4_PowerupSpawnArea(NetworkReader reader) { return reader.ReadList<MapData_v4_PowerupSpawnArea>(); }
                /// <summary>
                /// The type byte is read first and the group number after scale, mirroring where
                /// the writer puts them.
                /// </summary>
                public static MapData_v4_PowerupSpawnArea _Read_MapData_v4_PowerupSpawnArea(NetworkReader reader)
                {
                    if (!reader.ReadBool()) return null;
                    return new MapData_v4_PowerupSpawnArea
                    {
                        powerUpSpawnArea_type = reader.ReadByte(),
                        position = _Read_Vector2_Serializable(reader),
                        rotation = reader.ReadFloat(),
                        scale = _Read_Vector2_Serializable(reader),
                        powerUpSpawnAreaGroupNumber = reader.ReadByte(),
                        angularVelocity = reader.ReadFloat(),
                        linearVelocity = _Read_Vector2_Serializable(reader),
                        redirector_layerID = reader.ReadByte(),
                        optional_byte_value1 = reader.ReadByte(),
                        optional_int_value1 = reader.ReadInt(),
                        optional_float_value1 = reader.ReadFloat(),
                        optional_float_value2 = reader.ReadFloat(),
                        mapObject_prefab_category_ID = reader.ReadUShort(),
                        mapObject_prefab_ID = reader.ReadUShort(),
                        mapObject_world_ID = reader.ReadUShort(),
                        parent_mapObject_world_ID = reader.ReadUShort(),
                        mapEditorLayer = reader.ReadByte()
                    };
                }

        /// <summary>
        /// Three bytes: visibility setting, join-in-progress setting and max connections, so the
        /// connection limit tops out at 255.
        /// </summary>
        public static void _Write_Struct_Networked_ServerSettings_Server(NetworkWriter writer, Struct_Networked_ServerSettings_Server value)
            {
                writer.WriteByte(value.is_server_Public_FriendsOnly_Private);
                writer.WriteByte(value.who_can_join_game_in_progress);
                writer.WriteByte(value.max_server_connections);
            }
            /// <summary>
            /// Six bytes: byte mode, short match time, bool overtime, then one byte per team for
            /// the map-set player limits.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_GameMode(NetworkWriter writer, Struct_Networked_ServerSettings_GameMode value)
            {
                writer.WriteByte(value.game_mode);
                writer.WriteShort(value.match_time);
                writer.WriteBool(value.is_enable_overtime);
                writer.WriteByte(value.max_players_set_by_map_in_Team1);
                writer.WriteByte(value.max_players_set_by_map_in_Team2);
            }

            /// <summary>
            /// Fourteen bytes: a bool, a byte default difficulty, then three ints for thruster
            /// percentage, ship health and shield health.
            /// </summary>
            public static void _Write_pelverio_Struct_Networked_ServerSettings_Bots(NetworkWriter writer, pelverio.Struct_Networked_ServerSettings_Bots value)
            {
                writer.WriteBool(value.is_balance_teams_with_bots);
                writer.WriteByte(value.default_bot_difficulty);
                writer.WriteInt(value.bot_drone_thruster_power_percentage);
                writer.WriteInt(value.bot_drone_ship_health);
                writer.WriteInt(value.bot_drone_energy_shield_health);
            }

            /// <summary>
            /// This is 41 bytes in order: 2+2 (respawn time, thruster percentage), +1 (shields on),
            /// +4 (max health), +12 (three floats), +1 (recharge count), +2 (two bools), +4 (radar
            /// range), +1 (radar mode), +6 (three self-destruct shorts), +4 (impulse power int), +2
            /// (impulse radius).
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_Ship(NetworkWriter writer, Struct_Networked_ServerSettings_Ship value)
            {
                writer.WriteShort(value.respawn_time);
                writer.WriteShort(value.thruster_power_percentage);
                writer.WriteBool(value.is_enable_shield_generator_shields);
                writer.WriteInt(value.shield_generator_shield_max_health);
                writer.WriteFloat(value.shield_generator_shield_downtime_after_taking_damage);
                writer.WriteFloat(value.shield_generator_shield_downtime_when_breaking);
                writer.WriteFloat(value.shield_generator_shield_recharge_time);
                writer.WriteByte(value.shield_generator_shield_number_of_recharges_to_full_health);
                writer.WriteBool(value.is_enable_Ship_Ship_collision_damage);
                writer.WriteBool(value.is_enable_friendly_fire);
                writer.WriteFloat(value.radar_range_percentage);
                writer.WriteByte(value.radar_mode);
                writer.WriteShort(value.ship_self_destruct_sequence_time);
                writer.WriteShort(value.ship_self_destruct_explosion_damage);
                writer.WriteShort(value.ship_self_destruct_explosion_damage_radius);
                writer.WriteInt(value.ship_self_destruct_explosion_impulse_power);
                writer.WriteShort(value.ship_self_destruct_explosion_impulse_radius);
            }

            /// <summary>
            /// Nine bytes: a bool, two shorts for first spawn time and interval, and a float
            /// capture time.
            /// </summary>
            public static void _Write_Struct_Networked_ServerSettings_PowerupArea(NetworkWriter writer, Struct_Networked_ServerSettings_PowerupArea value)
            {
                writer.WriteBool(value.is_enable_powerup_spawning);
                writer.WriteShort(value.first_powerup_spawn_time);
                writer.WriteShort(value.powerup_spawn_interval);
                writer.WriteFloat(value.time_it_takes_to_capture_powerup_area);
            }

            public static Struct_Networked_ServerSettings_Server _Read_Struct_Networked_ServerSettings_Server(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Server
                {
                    is_server_Public_FriendsOnly_Private = reader.ReadByte(),
                    who_can_join_game_in_progress = reader.ReadByte(),
                    max_server_connections = reader.ReadByte()
                };
            }

            /// <summary>
            /// Reads the byte mode, short time and bool, then the two team byte limits.
            /// </summary>
            public static Struct_Networked_ServerSettings_GameMode _Read_Struct_Networked_ServerSettings_GameMode(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_GameMode
                {
                    game_mode = reader.ReadByte(),
                    match_time = reader.ReadShort(),
                    is_enable_overtime = reader.ReadBool(),
                    max_players_set_by_map_in_Team1 = reader.ReadByte(),
                    max_players_set_by_map_in_Team2 = reader.ReadByte()
                };
            }

            /// <summary>
            /// Reads the bool and byte before the three ints, 14 bytes in all.
            /// </summary>
            public static pelverio.Struct_Networked_ServerSettings_Bots _Read_pelverio_Struct_Networked_ServerSettings_Bots(NetworkReader reader)
            {
                return new pelverio.Struct_Networked_ServerSettings_Bots
                {
                    is_balance_teams_with_bots = reader.ReadBool(),
                    default_bot_difficulty = reader.ReadByte(),
                    bot_drone_thruster_power_percentage = reader.ReadInt(),
                    bot_drone_ship_health = reader.ReadInt(),
                    bot_drone_energy_shield_health = reader.ReadInt()
                };
            }

            /// <summary>
            /// Reads the 41-byte ship block. The int impulse power sits between the damage-radius
            /// and impulse-radius shorts, as in the writer.
            /// </summary>
            public static Struct_Networked_ServerSettings_Ship _Read_Struct_Networked_ServerSettings_Ship(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_Ship
                {
                    respawn_time = reader.ReadShort(),
                    thruster_power_percentage = reader.ReadShort(),
                    is_enable_shield_generator_shields = reader.ReadBool(),
                    shield_generator_shield_max_health = reader.ReadInt(),
                    shield_generator_shield_downtime_after_taking_damage = reader.ReadFloat(),
                    shield_generator_shield_downtime_when_breaking = reader.ReadFloat(),
                    shield_generator_shield_recharge_time = reader.ReadFloat(),
                    shield_generator_shield_number_of_recharges_to_full_health = reader.ReadByte(),
                    is_enable_Ship_Ship_collision_damage = reader.ReadBool(),
                    is_enable_friendly_fire = reader.ReadBool(),
                    radar_range_percentage = reader.ReadFloat(),
                    radar_mode = reader.ReadByte(),
                    ship_self_destruct_sequence_time = reader.ReadShort(),
                    ship_self_destruct_explosion_damage = reader.ReadShort(),
                    ship_self_destruct_explosion_damage_radius = reader.ReadShort(),
                    ship_self_destruct_explosion_impulse_power = reader.ReadInt(),
                    ship_self_destruct_explosion_impulse_radius = reader.ReadShort()
                };
            }

            /// <summary>
            /// The trailing comma after the last assignment is legal and changes nothing.
            /// </summary>
            public static Struct_Networked_ServerSettings_PowerupArea _Read_Struct_Networked_ServerSettings_PowerupArea(NetworkReader reader)
            {
                return new Struct_Networked_ServerSettings_PowerupArea
                {
                    is_enable_powerup_spawning = reader.ReadBool(),
                    first_powerup_spawn_time = reader.ReadShort(),
                    powerup_spawn_interval = reader.ReadShort(),
                    time_it_takes_to_capture_powerup_area = reader.ReadFloat(),
                };
            }

            /// <summary>
            /// Both text chat enums go out as 4-byte ints and come back through an unchecked cast.
            /// </summary>
            public static void _Write_Enum_TextChat_MessageType(NetworkWriter writer, Enum_TextChat_MessageType value) { writer.WriteInt((int)value); }
            public static Enum_TextChat_MessageType _Read_Enum_TextChat_MessageType(NetworkReader reader) { return (Enum_TextChat_MessageType)reader.ReadInt(); }

            public static void _Write_Enum_TextChat_SystemMessage(NetworkWriter writer, Enum_TextChat_SystemMessage value) { writer.WriteInt((int)value); }
            public static Enum_TextChat_SystemMessage _Read_Enum_TextChat_SystemMessage(NetworkReader reader) { return (Enum_TextChat_SystemMessage)reader.ReadInt(); }

            /// <summary>
            /// Unlike most enums here, the fixture damaged state is narrowed to one byte. Its
            /// reader likewise reads a single byte, so both must change together if the width
            /// changes.
            /// </summary>
            public static void _Write_ENUM_ShipFixture_DamagedState(NetworkWriter writer, ENUM_ShipFixture_DamagedState value) { writer.WriteByte((byte)value); }

            public static void _Write_pelverio_ENUM_BOT_Display_Expression(NetworkWriter writer, pelverio.ENUM_BOT_Display_Expression value) { writer.WriteInt((int)value); }

            /// <summary>
            /// One byte is cast to the enum without a range check.
            /// </summary>
            public static ENUM_ShipFixture_DamagedState _Read_ENUM_ShipFixture_DamagedState(NetworkReader reader) { return (ENUM_ShipFixture_DamagedState)reader.ReadByte(); }

            public static pelverio.ENUM_BOT_Display_Expression _Read_pelverio_ENUM_BOT_Display_Expression(NetworkReader reader) { return (pelverio.ENUM_BOT_Display_Expression)reader.ReadInt(); }

        /// <summary>
        /// Unity calls this once at startup before the first scene loads, so every slot is set
        /// before scene objects can send or receive. Order inside the method does not matter for
        /// the list writers, because they look up the item delegate when called, not when assigned.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // Primitive and nullable primitive slots point at NetworkWriter's built-in methods.
            // Assigning a slot replaces whatever delegate it held, so the last assignment for a
            // type wins.
            Writer<byte>.write = (NetworkWriter w, byte value) => { w.WriteByte(value); };
            Writer<byte?>.write = (NetworkWriter w, byte? value) => { w.WriteByteNullable(value); };
            Writer<sbyte>.write = (NetworkWriter w, sbyte value) => { w.WriteSByte(value); };
            Writer<sbyte?>.write = (NetworkWriter w, sbyte? value) => { w.WriteSByteNullable(value); };
            Writer<char>.write = (NetworkWriter w, char value) => { w.WriteChar(value); };
            Writer<char?>.write = (NetworkWriter w, char? value) => { w.WriteCharNullable(value); };
            Writer<bool>.write = (NetworkWriter w, bool value) => { w.WriteBool(value); };
            Writer<bool?>.write = (NetworkWriter w, bool? value) => { w.WriteBoolNullable(value); };
            Writer<short>.write = (NetworkWriter w, short value) => { w.WriteShort(value); };
            Writer<short?>.write = (NetworkWriter w, short? value) => { w.WriteShortNullable(value); };
            Writer<ushort>.write = (NetworkWriter w, ushort value) => { w.WriteUShort(value); };
            Writer<ushort?>.write = (NetworkWriter w, ushort? value) => { w.WriteUShortNullable(value); };
            Writer<int>.write = (NetworkWriter w, int value) => { w.WriteInt(value); };
            Writer<int?>.write = (NetworkWriter w, int? value) => { w.WriteIntNullable(value); };
            Writer<uint>.write = (NetworkWriter w, uint value) => { w.WriteUInt(value); };
            Writer<uint?>.write = (NetworkWriter w, uint? value) => { w.WriteUIntNullable(value); };
            Writer<long>.write = (NetworkWriter w, long value) => { w.WriteLong(value); };
            Writer<long?>.write = (NetworkWriter w, long? value) => { w.WriteLongNullable(value); };
            Writer<ulong>.write = (NetworkWriter w, ulong value) => { w.WriteULong(value); };
            Writer<ulong?>.write = (NetworkWriter w, ulong? value) => { w.WriteULongNullable(value); };
            Writer<float>.write = (NetworkWriter w, float value) => { w.WriteFloat(value); };
            Writer<float?>.write = (NetworkWriter w, float? value) => { w.WriteFloatNullable(value); };
            Writer<double>.write = (NetworkWriter w, double value) => { w.WriteDouble(value); };
            Writer<double?>.write = (NetworkWriter w, double? value) => { w.WriteDoubleNullable(value); };
            Writer<decimal>.write = (NetworkWriter w, decimal value) => { w.WriteDecimal(value); };
            Writer<decimal?>.write = (NetworkWriter w, decimal? value) => { w.WriteDecimalNullable(value); };
            Writer<string>.write = (NetworkWriter w, string value) => { w.WriteString(value); };
            // byte[] and ArraySegment<byte> use the AndSize variants, which prefix a length so the
            // reader knows how many bytes follow.
            Writer<byte[]>.write = (NetworkWriter w, byte[] value) => { w.WriteBytesAndSize(value); };
            Writer<ArraySegment<byte>>.write = (NetworkWriter w, ArraySegment<byte> value) => { w.WriteArraySegmentAndSize(value); };
            Writer<Vector2>.write = (NetworkWriter w, Vector2 value) => { w.WriteVector2(value); };
            Writer<Vector2?>.write = (NetworkWriter w, Vector2? value) => { w.WriteVector2Nullable(value); };
            Writer<Vector3>.write = (NetworkWriter w, Vector3 value) => { w.WriteVector3(value); };
            Writer<Vector3?>.write = (NetworkWriter w, Vector3? value) => { w.WriteVector3Nullable(value); };
            Writer<Vector4>.write = (NetworkWriter w, Vector4 value) => { w.WriteVector4(value); };
            Writer<Vector4?>.write = (NetworkWriter w, Vector4? value) => { w.WriteVector4Nullable(value); };
            Writer<Vector2Int>.write = (NetworkWriter w, Vector2Int value) => { w.WriteVector2Int(value); };
            Writer<Vector2Int?>.write = (NetworkWriter w, Vector2Int? value) => { w.WriteVector2IntNullable(value); };
            Writer<Vector3Int>.write = (NetworkWriter w, Vector3Int value) => { w.WriteVector3Int(value); };
            Writer<Vector3Int?>.write = (NetworkWriter w, Vector3Int? value) => { w.WriteVector3IntNullable(value); };
            Writer<Color>.write = (NetworkWriter w, Color value) => { w.WriteColor(value); };
            Writer<Color?>.write = (NetworkWriter w, Color? value) => { w.WriteColorNullable(value); };
            Writer<Color32>.write = (NetworkWriter w, Color32 value) => { w.WriteColor32(value); };
            Writer<Color32?>.write = (NetworkWriter w, Color32? value) => { w.WriteColor32Nullable(value); };
            Writer<Quaternion>.write = (NetworkWriter w, Quaternion value) => { w.WriteQuaternion(value); };
            Writer<Quaternion?>.write = (NetworkWriter w, Quaternion? value) => { w.WriteQuaternionNullable(value); };
            Writer<Rect>.write = (NetworkWriter w, Rect value) => { w.WriteRect(value); };
            Writer<Rect?>.write = (NetworkWriter w, Rect? value) => { w.WriteRectNullable(value); };
            Writer<Plane>.write = (NetworkWriter w, Plane value) => { w.WritePlane(value); };
            Writer<Plane?>.write = (NetworkWriter w, Plane? value) => { w.WritePlaneNullable(value); };
            Writer<Ray>.write = (NetworkWriter w, Ray value) => { w.WriteRay(value); };
            Writer<Ray?>.write = (NetworkWriter w, Ray? value) => { w.WriteRayNullable(value); };
            Writer<LayerMask>.write = (NetworkWriter w, LayerMask value) => { w.WriteLayerMask(value); };
            Writer<LayerMask?>.write = (NetworkWriter w, LayerMask? value) => { w.WriteLayerMaskNullable(value); };
            Writer<Matrix4x4>.write = (NetworkWriter w, Matrix4x4 value) => { w.WriteMatrix4x4(value); };
            Writer<Matrix4x4?>.write = (NetworkWriter w, Matrix4x4? value) => { w.WriteMatrix4x4Nullable(value); };
            Writer<Guid>.write = (NetworkWriter w, Guid value) => { w.WriteGuid(value); };
            Writer<Guid?>.write = (NetworkWriter w, Guid? value) => { w.WriteGuidNullable(value); };
            // Engine object references go through Mirror's dedicated writers rather than
            // field-by-field encoding.
            Writer<NetworkIdentity>.write = (NetworkWriter w, NetworkIdentity value) => { w.WriteNetworkIdentity(value); };
            Writer<NetworkBehaviour>.write = (NetworkWriter w, NetworkBehaviour value) => { w.WriteNetworkBehaviour(value); };
            Writer<Transform>.write = (NetworkWriter w, Transform value) => { w.WriteTransform(value); };
            Writer<GameObject>.write = (NetworkWriter w, GameObject value) => { w.WriteGameObject(value); };
            Writer<Uri>.write = (NetworkWriter w, Uri value) => { w.WriteUri(value); };
            Writer<Texture2D>.write = (NetworkWriter w, Texture2D value) => { w.WriteTexture2D(value); };
            Writer<Sprite>.write = (NetworkWriter w, Sprite value) => { w.WriteSprite(value); };
            Writer<DateTime>.write = (NetworkWriter w, DateTime value) => { w.WriteDateTime(value); };
            Writer<DateTime?>.write = (NetworkWriter w, DateTime? value) => { w.WriteDateTimeNullable(value); };

            // Core message types map to the methods at the top of the class, including the
            // field-less ones whose writers emit nothing.
            Writer<TimeSnapshotMessage>.write = _Write_TimeSnapshotMessage;
            Writer<ReadyMessage>.write = _Write_ReadyMessage;
            Writer<NotReadyMessage>.write = _Write_NotReadyMessage;
            Writer<AddPlayerMessage>.write = _Write_AddPlayerMessage;
            Writer<SceneMessage>.write = _Write_SceneMessage;
            Writer<SceneOperation>.write = _Write_SceneOperation;
            Writer<CommandMessage>.write = _Write_CommandMessage;
            Writer<RpcMessage>.write = _Write_RpcMessage;
            Writer<SpawnMessage>.write = _Write_SpawnMessage;
            Writer<ChangeOwnerMessage>.write = _Write_ChangeOwnerMessage;
            Writer<ObjectSpawnStartedMessage>.write = _Write_ObjectSpawnStartedMessage;
            Writer<ObjectSpawnFinishedMessage>.write = _Write_ObjectSpawnFinishedMessage;
            Writer<ObjectDestroyMessage>.write = _Write_ObjectDestroyMessage;
            Writer<ObjectHideMessage>.write = _Write_ObjectHideMessage;
            Writer<EntityStateMessage>.write = _Write_EntityStateMessage;
            Writer<NetworkPingMessage>.write = _Write_NetworkPingMessage;
            Writer<NetworkPongMessage>.write = _Write_NetworkPongMessage;
            // These types are encoded by static methods on ReaderWriter_2DArrays,
            // ReaderWriter_Lists and ReaderWriter_ShipStorage. global:: makes those names resolve
            // from the global namespace rather than from inside Mirror.
            Writer<global::Short_2DArray_Packet>.write = global::ReaderWriter_2DArrays.Write_Short_2DArray;
            Writer<global::Short_2DArray_Section_Packet>.write = global::ReaderWriter_2DArrays.Write_Short_2DArray_Section;
            Writer<global::Bool_2DArray_Packet>.write = global::ReaderWriter_2DArrays.Write_Bool_2DArray;
            Writer<global::Bool_2DArray_Section_Packet_With_ShipNetID>.write = global::ReaderWriter_2DArrays.Write_Bool_2DArray_Section_With_ShipNetID;
            Writer<global::Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>.write = global::ReaderWriter_2DArrays.Write_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID;
            Writer<List<global::Bool_2DArray_Section_Packet_With_ShipNetID>>.write = global::ReaderWriter_2DArrays.Write_List_Bool_2DArray_Section_With_ShipNetID;
            Writer<List<global::Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>>.write = global::ReaderWriter_2DArrays.Write_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID;
            // List<Vector2> of the Unity struct is handled by ReaderWriter_Lists, while
            // List<Vector2_Serializable> further down uses WriteList with the flagged item writer,
            // so the two list encodings differ.
            Writer<List<Vector2>>.write = global::ReaderWriter_Lists.Write_Vector2_List;
            Writer<global::Vector2_List_Packet>.write = global::ReaderWriter_Lists.Write_Vector2_List_Packet;
            Writer<global::NetworkedShipStoragePacketWithPlayerInfo>.write = global::ReaderWriter_ShipStorage.Write_NetworkedShipStoragePacketWithPlayerInfo;
            Writer<List<global::NetworkedShipStoragePacketWithPlayerInfo>>.write = global::ReaderWriter_ShipStorage.Write_NetworkedShipStorage_List;
            Writer<List<global::NetworkedShipPacket>>.write = global::ReaderWriter_ShipStorage.Write_NetworkedShipPacket_List;
            // From here each game type is bound to its _Write_ method in this class, and each has
            // a matching slot in the same order in the reader section below.
            Writer<ReactivePhysicsObject2r.SyncData>.write = _Write_ReactivePhysicsObject2r_SyncData;
            Writer<Struct_GrappleHook_Connected_to_object>.write = _Write_Struct_GrappleHook_Connected_to_object;
            Writer<Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type>.write = _Write_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type;
            Writer<Struct_Projectile_MineDeployer_DestroyedPosition_and_type>.write = _Write_Struct_Projectile_MineDeployer_DestroyedPosition_and_type;
            Writer<Enum_Projectile_MineDeployerMine_DestroyType>.write = _Write_Enum_Projectile_MineDeployerMine_DestroyType;
            Writer<Enum_Projectile_MineDeployerMine_State>.write = _Write_Enum_Projectile_MineDeployerMine_State;
            Writer<Struct_Projectile_MineDeployerMine_TargetedObject>.write = _Write_Struct_Projectile_MineDeployerMine_TargetedObject;
            Writer<Struct_Networked_ServerSettings_Weapon_BurstLaser>.write = _Write_Struct_Networked_ServerSettings_Weapon_BurstLaser;
            Writer<Struct_Networked_ServerSettings_Weapon_BaseSettings>.write = _Write_Struct_Networked_ServerSettings_Weapon_BaseSettings;
            Writer<Struct_Networked_ServerSettings_Weapon_MissileLauncher>.write = _Write_Struct_Networked_ServerSettings_Weapon_MissileLauncher;
            Writer<Struct_Networked_ServerSettings_Weapon_IONCannon>.write = _Write_Struct_Networked_ServerSettings_Weapon_IONCannon;
            Writer<Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam>.write = _Write_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam;
            Writer<Struct_Networked_ServerSettings_Weapon_BlackHoleBomb>.write = _Write_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb;
            Writer<Struct_Networked_ServerSettings_Weapon_GrapplingHook>.write = _Write_Struct_Networked_ServerSettings_Weapon_GrapplingHook;
            Writer<Struct_Networked_ServerSettings_Weapon_MineDeployer_HE>.write = _Write_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE;
            Writer<Struct_Networked_ServerSettings_Weapon_MineDeployer_ION>.write = _Write_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION;
            Writer<Struct_Networked_ServerSettings_Weapon_FlakCannon>.write = _Write_Struct_Networked_ServerSettings_Weapon_FlakCannon;
            Writer<pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster>.write = _Write_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster;
            Writer<Struct_CaptureThePoint_PointCaptureData>.write = _Write_Struct_CaptureThePoint_PointCaptureData;
            Writer<Vector2_Serializable>.write = _Write_Vector2_Serializable;
            Writer<SelectedShipStruct>.write = _Write_SelectedShipStruct;
            Writer<ENUM_PLAYER_TYPE>.write = _Write_ENUM_PLAYER_TYPE;
            Writer<pelverio.ENUM_Bot_Difficulty_Setting>.write = _Write_pelverio_ENUM_Bot_Difficulty_Setting;
            Writer<pelverio.ENUM_BOT_ENTITY_TYPE>.write = _Write_pelverio_ENUM_BOT_ENTITY_TYPE;
            Writer<pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning>.write = _Write_pelverio_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning;
            Writer<Struct_IsShipOutsideMapBounds>.write = _Write_Struct_IsShipOutsideMapBounds;
            Writer<Struct_WeaponFixtureWeaponID>.write = _Write_Struct_WeaponFixtureWeaponID;
            Writer<Struct_ShipShieldGeneratorShieldHealth>.write = _Write_Struct_ShipShieldGeneratorShieldHealth;
            Writer<List<byte>>.write = _Write_List_1_System_Byte;
            Writer<Struct_ShipMovementStruct>.write = _Write_Struct_ShipMovementStruct;
            Writer<Struct_MultiplayerLobbyPlayer>.write = _Write_Struct_MultiplayerLobbyPlayer;
            Writer<MapObjectSync2r.SyncData>.write = _Write_MapObjectSync2r_SyncData;
            // The map packet, each list type and each item type get their own slot, because
            // WriteList and ReadList reach items only through these slots.
            Writer<SavedMap_v4_packet>.write = _Write_SavedMap_v4_packet;
            Writer<List<MapData_v4_CreateShipArea>>.write = _Write_List_1_MapData_v4_CreateShipArea;
            Writer<MapData_v4_CreateShipArea>.write = _Write_MapData_v4_CreateShipArea;
            Writer<List<MapData_v4_OuterMapBorder>>.write = _Write_List_1_MapData_v4_OuterMapBorder;
            Writer<MapData_v4_OuterMapBorder>.write = _Write_MapData_v4_OuterMapBorder;
            Writer<List<Vector2_Serializable>>.write = _Write_List_1_Vector2_Serializable;
            Writer<List<MapData_v4_MapBorder>>.write = _Write_List_1_MapData_v4_MapBorder;
            Writer<MapData_v4_MapBorder>.write = _Write_MapData_v4_MapBorder;
            Writer<List<MapData_v4_OutsideMapBoundsArea>>.write = _Write_List_1_MapData_v4_OutsideMapBoundsArea;
            Writer<MapData_v4_OutsideMapBoundsArea>.write = _Write_MapData_v4_OutsideMapBoundsArea;
            Writer<List<MapData_v4_SpawnArea>>.write = _Write_List_1_MapData_v4_SpawnArea;
            Writer<MapData_v4_SpawnArea>.write = _Write_MapData_v4_SpawnArea;
            Writer<List<MapData_v4_ShipSpawnPoint>>.write = _Write_List_1_MapData_v4_ShipSpawnPoint;
            Writer<MapData_v4_ShipSpawnPoint>.write = _Write_MapData_v4_ShipSpawnPoint;
            Writer<List<MapData_v4_TeamShield>>.write = _Write_List_1_MapData_v4_TeamShield;
            Writer<MapData_v4_TeamShield>.write = _Write_MapData_v4_TeamShield;
            Writer<List<MapData_v4_TerrainRedirector>>.write = _Write_List_1_MapData_v4_TerrainRedirector;
            Writer<MapData_v4_TerrainRedirector>.write = _Write_MapData_v4_TerrainRedirector;
            Writer<List<MapData_v4_DynamicTerrainObject>>.write = _Write_List_1_MapData_v4_DynamicTerrainObject;
            Writer<MapData_v4_DynamicTerrainObject>.write = _Write_MapData_v4_DynamicTerrainObject;
            Writer<List<MapData_v4_PowerupSpawnArea>>.write = _Write_List_1_MapData_v4_PowerupSpawnArea;
            Writer<MapData_v4_PowerupSpawnArea>.write = _Write_MapData_v4_PowerupSpawnArea;
            Writer<Struct_Networked_ServerSettings_Server>.write = _Write_Struct_Networked_ServerSettings_Server;
            Writer<Struct_Networked_ServerSettings_GameMode>.write = _Write_Struct_Networked_ServerSettings_GameMode;
            Writer<pelverio.Struct_Networked_ServerSettings_Bots>.write = _Write_pelverio_Struct_Networked_ServerSettings_Bots;
            Writer<Struct_Networked_ServerSettings_Ship>.write = _Write_Struct_Networked_ServerSettings_Ship;
            Writer<Struct_Networked_ServerSettings_PowerupArea>.write = _Write_Struct_Networked_ServerSettings_PowerupArea;
            Writer<Enum_TextChat_MessageType>.write = _Write_Enum_TextChat_MessageType;
            Writer<Enum_TextChat_SystemMessage>.write = _Write_Enum_TextChat_SystemMessage;
            Writer<ENUM_ShipFixture_DamagedState>.write = _Write_ENUM_ShipFixture_DamagedState;
            Writer<pelverio.ENUM_BOT_Display_Expression>.write = _Write_pelverio_ENUM_BOT_Display_Expression;

            // The reader slots mirror the writer registrations, and each lambda returns exactly
            // what the matching NetworkReader method produces.
            Reader<byte>.read = (NetworkReader r) => { return r.ReadByte(); };
            Reader<byte?>.read = (NetworkReader r) => { return r.ReadByteNullable(); };
            Reader<sbyte>.read = (NetworkReader r) => { return r.ReadSByte(); };
            Reader<sbyte?>.read = (NetworkReader r) => { return r.ReadSByteNullable(); };
            Reader<char>.read = (NetworkReader r) => { return r.ReadChar(); };
            Reader<char?>.read = (NetworkReader r) => { return r.ReadCharNullable(); };
            Reader<bool>.read = (NetworkReader r) => { return r.ReadBool(); };
            Reader<bool?>.read = (NetworkReader r) => { return r.ReadBoolNullable(); };
            Reader<short>.read = (NetworkReader r) => { return r.ReadShort(); };
            Reader<short?>.read = (NetworkReader r) => { return r.ReadShortNullable(); };
            Reader<ushort>.read = (NetworkReader r) => { return r.ReadUShort(); };
            Reader<ushort?>.read = (NetworkReader r) => { return r.ReadUShortNullable(); };
            Reader<int>.read = (NetworkReader r) => { return r.ReadInt(); };
            Reader<int?>.read = (NetworkReader r) => { return r.ReadIntNullable(); };
            Reader<uint>.read = (NetworkReader r) => { return r.ReadUInt(); };
            Reader<uint?>.read = (NetworkReader r) => { return r.ReadUIntNullable(); };
            Reader<long>.read = (NetworkReader r) => { return r.ReadLong(); };
            Reader<long?>.read = (NetworkReader r) => { return r.ReadLongNullable(); };
            Reader<ulong>.read = (NetworkReader r) => { return r.ReadULong(); };
            Reader<ulong?>.read = (NetworkReader r) => { return r.ReadULongNullable(); };
            Reader<float>.read = (NetworkReader r) => { return r.ReadFloat(); };
            Reader<float?>.read = (NetworkReader r) => { return r.ReadFloatNullable(); };
            Reader<double>.read = (NetworkReader r) => { return r.ReadDouble(); };
            Reader<double?>.read = (NetworkReader r) => { return r.ReadDoubleNullable(); };
            Reader<decimal>.read = (NetworkReader r) => { return r.ReadDecimal(); };
            Reader<decimal?>.read = (NetworkReader r) => { return r.ReadDecimalNullable(); };
            Reader<string>.read = (NetworkReader r) => { return r.ReadString(); };
            Reader<byte[]>.read = (NetworkReader r) => { return r.ReadBytesAndSize(); };
            Reader<ArraySegment<byte>>.read = (NetworkReader r) => { return r.ReadArraySegmentAndSize(); };
            Reader<Vector2>.read = (NetworkReader r) => { return r.ReadVector2(); };
            Reader<Vector2?>.read = (NetworkReader r) => { return r.ReadVector2Nullable(); };
            Reader<Vector3>.read = (NetworkReader r) => { return r.ReadVector3(); };
            Reader<Vector3?>.read = (NetworkReader r) => { return r.ReadVector3Nullable(); };
            Reader<Vector4>.read = (NetworkReader r) => { return r.ReadVector4(); };
            Reader<Vector4?>.read = (NetworkReader r) => { return r.ReadVector4Nullable(); };
            Reader<Vector2Int>.read = (NetworkReader r) => { return r.ReadVector2Int(); };
            Reader<Vector2Int?>.read = (NetworkReader r) => { return r.ReadVector2IntNullable(); };
            Reader<Vector3Int>.read = (NetworkReader r) => { return r.ReadVector3Int(); };
            Reader<Vector3Int?>.read = (NetworkReader r) => { return r.ReadVector3IntNullable(); };
            Reader<Color>.read = (NetworkReader r) => { return r.ReadColor(); };
            Reader<Color?>.read = (NetworkReader r) => { return r.ReadColorNullable(); };
            Reader<Color32>.read = (NetworkReader r) => { return r.ReadColor32(); };
            Reader<Color32?>.read = (NetworkReader r) => { return r.ReadColor32Nullable(); };
            Reader<Quaternion>.read = (NetworkReader r) => { return r.ReadQuaternion(); };
            Reader<Quaternion?>.read = (NetworkReader r) => { return r.ReadQuaternionNullable(); };
            Reader<Rect>.read = (NetworkReader r) => { return r.ReadRect(); };
            Reader<Rect?>.read = (NetworkReader r) => { return r.ReadRectNullable(); };
            Reader<Plane>.read = (NetworkReader r) => { return r.ReadPlane(); };
            Reader<Plane?>.read = (NetworkReader r) => { return r.ReadPlaneNullable(); };
            Reader<Ray>.read = (NetworkReader r) => { return r.ReadRay(); };
            Reader<Ray?>.read = (NetworkReader r) => { return r.ReadRayNullable(); };
            Reader<LayerMask>.read = (NetworkReader r) => { return r.ReadLayerMask(); };
            Reader<LayerMask?>.read = (NetworkReader r) => { return r.ReadLayerMaskNullable(); };
            Reader<Matrix4x4>.read = (NetworkReader r) => { return r.ReadMatrix4x4(); };
            Reader<Matrix4x4?>.read = (NetworkReader r) => { return r.ReadMatrix4x4Nullable(); };
            Reader<Guid>.read = (NetworkReader r) => { return r.ReadGuid(); };
            Reader<Guid?>.read = (NetworkReader r) => { return r.ReadGuidNullable(); };
            Reader<NetworkIdentity>.read = (NetworkReader r) => { return r.ReadNetworkIdentity(); };
            Reader<NetworkBehaviour>.read = (NetworkReader r) => { return r.ReadNetworkBehaviour(); };
            Reader<NetworkBehaviourSyncVar>.read = (NetworkReader r) => { return r.ReadNetworkBehaviourSyncVar(); };
            Reader<Transform>.read = (NetworkReader r) => { return r.ReadTransform(); };
            Reader<GameObject>.read = (NetworkReader r) => { return r.ReadGameObject(); };
            Reader<Uri>.read = (NetworkReader r) => { return r.ReadUri(); };
            Reader<Texture2D>.read = (NetworkReader r) => { return r.ReadTexture2D(); };
            Reader<Sprite>.read = (NetworkReader r) => { return r.ReadSprite(); };
            Reader<DateTime>.read = (NetworkReader r) => { return r.ReadDateTime(); };
            Reader<DateTime?>.read = (NetworkReader r) => { return r.ReadDateTimeNullable(); };

            // The message reader slots line up one-for-one with the writer slots above. The
            // field-less messages return their default without consuming bytes.
            Reader<TimeSnapshotMessage>.read = _Read_TimeSnapshotMessage;
            Reader<ReadyMessage>.read = _Read_ReadyMessage;
            Reader<NotReadyMessage>.read = _Read_NotReadyMessage;
            Reader<AddPlayerMessage>.read = _Read_AddPlayerMessage;
            Reader<SceneMessage>.read = _Read_SceneMessage;
            Reader<SceneOperation>.read = _Read_SceneOperation;
            Reader<CommandMessage>.read = _Read_CommandMessage;
            Reader<RpcMessage>.read = _Read_RpcMessage;
            Reader<SpawnMessage>.read = _Read_SpawnMessage;
            Reader<ChangeOwnerMessage>.read = _Read_ChangeOwnerMessage;
            Reader<ObjectSpawnStartedMessage>.read = _Read_ObjectSpawnStartedMessage;
            Reader<ObjectSpawnFinishedMessage>.read = _Read_ObjectSpawnFinishedMessage;
            Reader<ObjectDestroyMessage>.read = _Read_ObjectDestroyMessage;
            Reader<ObjectHideMessage>.read = _Read_ObjectHideMessage;
            Reader<EntityStateMessage>.read = _Read_EntityStateMessage;
            Reader<NetworkPingMessage>.read = _Read_NetworkPingMessage;
            Reader<NetworkPongMessage>.read = _Read_NetworkPongMessage;
            Reader<global::Short_2DArray_Packet>.read = global::ReaderWriter_2DArrays.Read_Short_2DArray;
            Reader<global::Short_2DArray_Section_Packet>.read = global::ReaderWriter_2DArrays.Read_Short_2DArray_Section;
            Reader<global::Bool_2DArray_Packet>.read = global::ReaderWriter_2DArrays.Read_Bool_2DArray;
            Reader<global::Bool_2DArray_Section_Packet_With_ShipNetID>.read = global::ReaderWriter_2DArrays.Read_Bool_2DArray_Section_With_ShipNetID;
            Reader<global::Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>.read = global::ReaderWriter_2DArrays.Read_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID;
            Reader<List<global::Bool_2DArray_Section_Packet_With_ShipNetID>>.read = global::ReaderWriter_2DArrays.Read_List_Bool_2DArray_Section_With_ShipNetID;
            Reader<List<global::Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID>>.read = global::ReaderWriter_2DArrays.Read_List_Byte_Array_Containing_ShipFixtures_Health_DamagedStatus_With_ShipNetID;
            Reader<List<Vector2>>.read = global::ReaderWriter_Lists.Read_Vector2_List;
            Reader<global::Vector2_List_Packet>.read = global::ReaderWriter_Lists.Read_Vector2_List_Packet;
            Reader<global::NetworkedShipStoragePacketWithPlayerInfo>.read = global::ReaderWriter_ShipStorage.Read_NetworkedShipStoragePacketWithPlayerInfo;
            Reader<List<global::NetworkedShipStoragePacketWithPlayerInfo>>.read = global::ReaderWriter_ShipStorage.Read_NetworkedShipStorage_List;
            Reader<List<global::NetworkedShipPacket>>.read = global::ReaderWriter_ShipStorage.Read_NetworkedShipPacket_List;
            Reader<ReactivePhysicsObject2r.SyncData>.read = _Read_ReactivePhysicsObject2r_SyncData;
            Reader<Struct_GrappleHook_Connected_to_object>.read = _Read_Struct_GrappleHook_Connected_to_object;
            Reader<Weapon_GrapplingHook.Enum_GrapplingHook_is_connected_to_type>.read = _Read_Weapon_GrapplingHook_Enum_GrapplingHook_is_connected_to_type;
            Reader<Struct_Projectile_MineDeployer_DestroyedPosition_and_type>.read = _Read_Struct_Projectile_MineDeployer_DestroyedPosition_and_type;
            Reader<Enum_Projectile_MineDeployerMine_DestroyType>.read = _Read_Enum_Projectile_MineDeployerMine_DestroyType;
            Reader<Enum_Projectile_MineDeployerMine_State>.read = _Read_Enum_Projectile_MineDeployerMine_State;
            Reader<Struct_Projectile_MineDeployerMine_TargetedObject>.read = _Read_Struct_Projectile_MineDeployerMine_TargetedObject;
            Reader<Struct_Networked_ServerSettings_Weapon_BurstLaser>.read = _Read_Struct_Networked_ServerSettings_Weapon_BurstLaser;
            Reader<Struct_Networked_ServerSettings_Weapon_BaseSettings>.read = _Read_Struct_Networked_ServerSettings_Weapon_BaseSettings;
            Reader<Struct_Networked_ServerSettings_Weapon_MissileLauncher>.read = _Read_Struct_Networked_ServerSettings_Weapon_MissileLauncher;
            Reader<Struct_Networked_ServerSettings_Weapon_IONCannon>.read = _Read_Struct_Networked_ServerSettings_Weapon_IONCannon;
            Reader<Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam>.read = _Read_Struct_Networked_ServerSettings_Weapon_ChargedLaserBeam;
            Reader<Struct_Networked_ServerSettings_Weapon_BlackHoleBomb>.read = _Read_Struct_Networked_ServerSettings_Weapon_BlackHoleBomb;
            Reader<Struct_Networked_ServerSettings_Weapon_GrapplingHook>.read = _Read_Struct_Networked_ServerSettings_Weapon_GrapplingHook;
            Reader<Struct_Networked_ServerSettings_Weapon_MineDeployer_HE>.read = _Read_Struct_Networked_ServerSettings_Weapon_MineDeployer_HE;
            Reader<Struct_Networked_ServerSettings_Weapon_MineDeployer_ION>.read = _Read_Struct_Networked_ServerSettings_Weapon_MineDeployer_ION;
            Reader<Struct_Networked_ServerSettings_Weapon_FlakCannon>.read = _Read_Struct_Networked_ServerSettings_Weapon_FlakCannon;
            Reader<pelverio.Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster>.read = _Read_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster;
            Reader<Struct_CaptureThePoint_PointCaptureData>.read = _Read_Struct_CaptureThePoint_PointCaptureData;
            Reader<Vector2_Serializable>.read = _Read_Vector2_Serializable;
            Reader<SelectedShipStruct>.read = _Read_SelectedShipStruct;
            Reader<ENUM_PLAYER_TYPE>.read = _Read_ENUM_PLAYER_TYPE;
            Reader<pelverio.ENUM_Bot_Difficulty_Setting>.read = _Read_pelverio_ENUM_Bot_Difficulty_Setting;
            Reader<pelverio.ENUM_BOT_ENTITY_TYPE>.read = _Read_pelverio_ENUM_BOT_ENTITY_TYPE;
            Reader<pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning>.read = _Read_pelverio_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning;
            Reader<Struct_IsShipOutsideMapBounds>.read = _Read_Struct_IsShipOutsideMapBounds;
            Reader<Struct_WeaponFixtureWeaponID>.read = _Read_Struct_WeaponFixtureWeaponID;
            Reader<Struct_ShipShieldGeneratorShieldHealth>.read = _Read_Struct_ShipShieldGeneratorShieldHealth;
            Reader<List<byte>>.read = _Read_List_1_System_Byte;
            Reader<Struct_ShipMovementStruct>.read = _Read_Struct_ShipMovementStruct;
            Reader<Struct_MultiplayerLobbyPlayer>.read = _Read_Struct_MultiplayerLobbyPlayer;
            Reader<MapObjectSync2r.SyncData>.read = _Read_MapObjectSync2r_SyncData;
            // Registering the map item readers is what lets ReadList rebuild each list in
            // _Read_SavedMap_v4_packet, one flagged item at a time.
            Reader<SavedMap_v4_packet>.read = _Read_SavedMap_v4_packet;
            Reader<List<MapData_v4_CreateShipArea>>.read = _Read_List_1_MapData_v4_CreateShipArea;
            Reader<MapData_v4_CreateShipArea>.read = _Read_MapData_v4_CreateShipArea;
            Reader<List<MapData_v4_OuterMapBorder>>.read = _Read_List_1_MapData_v4_OuterMapBorder;
            Reader<MapData_v4_OuterMapBorder>.read = _Read_MapData_v4_OuterMapBorder;
            Reader<List<Vector2_Serializable>>.read = _Read_List_1_Vector2_Serializable;
            Reader<List<MapData_v4_MapBorder>>.read = _Read_List_1_MapData_v4_MapBorder;
            Reader<MapData_v4_MapBorder>.read = _Read_MapData_v4_MapBorder;
            Reader<List<MapData_v4_OutsideMapBoundsArea>>.read = _Read_List_1_MapData_v4_OutsideMapBoundsArea;
            Reader<MapData_v4_OutsideMapBoundsArea>.read = _Read_MapData_v4_OutsideMapBoundsArea;
            Reader<List<MapData_v4_SpawnArea>>.read = _Read_List_1_MapData_v4_SpawnArea;
            Reader<MapData_v4_SpawnArea>.read = _Read_MapData_v4_SpawnArea;
            Reader<List<MapData_v4_ShipSpawnPoint>>.read = _Read_List_1_MapData_v4_ShipSpawnPoint;
            Reader<MapData_v4_ShipSpawnPoint>.read = _Read_MapData_v4_ShipSpawnPoint;
            Reader<List<MapData_v4_TeamShield>>.read = _Read_List_1_MapData_v4_TeamShield;
            Reader<MapData_v4_TeamShield>.read = _Read_MapData_v4_TeamShield;
            Reader<List<MapData_v4_TerrainRedirector>>.read = _Read_List_1_MapData_v4_TerrainRedirector;
            Reader<MapData_v4_TerrainRedirector>.read = _Read_MapData_v4_TerrainRedirector;
            Reader<List<MapData_v4_DynamicTerrainObject>>.read = _Read_List_1_MapData_v4_DynamicTerrainObject;
            Reader<MapData_v4_DynamicTerrainObject>.read = _Read_MapData_v4_DynamicTerrainObject;
            Reader<List<MapData_v4_PowerupSpawnArea>>.read = _Read_List_1_MapData_v4_PowerupSpawnArea;
            Reader<MapData_v4_PowerupSpawnArea>.read = _Read_MapData_v4_PowerupSpawnArea;
            Reader<Struct_Networked_ServerSettings_Server>.read = _Read_Struct_Networked_ServerSettings_Server;
            Reader<Struct_Networked_ServerSettings_GameMode>.read = _Read_Struct_Networked_ServerSettings_GameMode;
            Reader<pelverio.Struct_Networked_ServerSettings_Bots>.read = _Read_pelverio_Struct_Networked_ServerSettings_Bots;
            Reader<Struct_Networked_ServerSettings_Ship>.read = _Read_Struct_Networked_ServerSettings_Ship;
            Reader<Struct_Networked_ServerSettings_PowerupArea>.read = _Read_Struct_Networked_ServerSettings_PowerupArea;
            Reader<Enum_TextChat_MessageType>.read = _Read_Enum_TextChat_MessageType;
            Reader<Enum_TextChat_SystemMessage>.read = _Read_Enum_TextChat_SystemMessage;
            // Reads a single byte for this enum, matching the one-byte writer registered above.
            Reader<ENUM_ShipFixture_DamagedState>.read = _Read_ENUM_ShipFixture_DamagedState;
            Reader<pelverio.ENUM_BOT_Display_Expression>.read = _Read_pelverio_ENUM_BOT_Display_Expression;
        }
    }
}
