/*
 * Shows the drone's thruster state on every peer, reading only networked values. Each frame it
 * moves this object onto the engine fixture. Each physics step it turns the main thruster toward
 * the networked force vector with smoothing. It also plays or stops the main and rotation flame
 * particles to match the networked on, off and direction flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace pelverio
{
    public class Bot_Entity_Drone_Thruster_Visuals : MonoBehaviour
    {
        [SerializeField] Bot_Entity_Drone bot_Entity_Drone;
        [SerializeField] Bot_Entity_Drone_Thruster bot_Entity_Drone_Thruster;



        /// <summary>
        /// This parent is turned to face the force direction; the flame under it turns with it.
        /// </summary>
        [Header("Main thruster")]
        [SerializeField] Transform t_main_thruster_parent_to_rotate;
        [SerializeField] ParticleSystem ps_main_thruster_flame;


        /// <summary>
        /// Each list's first element stands for the whole list's play state, so both lists need at
        /// least one entry.
        /// </summary>
        [Header("Rotate LEFT thrusters")]
        [SerializeField] List<ParticleSystem> list_ps_rotation_thruster_flames_LEFT;


        [Header("Rotate RIGHT thrusters")]
        [SerializeField] List<ParticleSystem> list_ps_rotation_thruster_flames_RIGHT;




        /// <summary>
        /// Multiplied by the time step to give the LerpAngle fraction per step.
        /// </summary>
        private float main_thruster_rotation_speed = 4;
        /// <summary>
        /// Makes the first update snap to the target angle rather than sweeping from the starting
        /// rotation.
        /// </summary>
        private bool is_starting_main_thruster_for_the_first_time = true;



        void Update()
        {
            if (!bot_Entity_Drone.Get_has_set_up_ship_on_both_Server_and_Client()) return;
            set_transform_to_ship_engine_fixture();
        }


        /// <summary>
        /// Copies the engine fixture's world position and rotation; nothing changes if the ship,
        /// body or engine fixture is missing.
        /// </summary>
        void set_transform_to_ship_engine_fixture()
        {
            if (bot_Entity_Drone.Get_Ship() == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody == null) return;
            if (bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture == null) return;

            this.transform.position = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.position;
            this.transform.rotation = bot_Entity_Drone.Get_Ship().mainShipBody.engineFixture.transform.rotation;
        }



        void FixedUpdate()
        {
            if (!bot_Entity_Drone.Get_has_set_up_ship_on_both_Server_and_Client()) return;

            update_main_thruster_visuals();
            update_rotation_thrusters_visuals();
        }



        /// <summary>
        /// The angle comes from Atan2 in degrees: a force of (0, 1) gives 90 and (-1, 0) gives 180.
        /// A zero vector gives 0.
        /// </summary>
        void update_main_thruster_visuals()
        {
            Vector2 main_Thruster_Force_Vector = bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_main_thruster_force_vector();

            // rotate thruster rotation quaternion ------------------------------------------
            float angle = Mathf.Atan2(main_Thruster_Force_Vector.y, main_Thruster_Force_Vector.x) * Mathf.Rad2Deg;

            // eulerAngles.z is in 0 to 360, while Atan2 gives -180 to 180; LerpAngle takes the
            // short way, so 350 to 10 moves through 0.
            float currentAngle = t_main_thruster_parent_to_rotate.eulerAngles.z;


            if (is_starting_main_thruster_for_the_first_time)
            {
                t_main_thruster_parent_to_rotate.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                is_starting_main_thruster_for_the_first_time = false;
            }
            else
            {
                // Interpolate between the current and target angles
                float smoothedAngle = Mathf.LerpAngle(currentAngle, angle, Time.deltaTime * main_thruster_rotation_speed);
                t_main_thruster_parent_to_rotate.rotation = Quaternion.Euler(new Vector3(0, 0, smoothedAngle));
            }



            // Main thruster flame particle play/stop ---------------------------------------
            if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_main_thruster_powered_ON())
            {
                // Play and Stop are only called when the state actually changes, not on every
                // step.
                if (!ps_main_thruster_flame.isPlaying)
                {
                    ps_main_thruster_flame.Play();
                }
            }
            else
            {
                if (ps_main_thruster_flame.isPlaying)
                {
                    ps_main_thruster_flame.Stop();
                }
            }
        }


        /// <summary>
        /// Rotating right plays the right flames and stops the left ones, rotating left does the
        /// opposite, and when the flag is off both sets stop. Only each list's first element is
        /// checked.
        /// </summary>
        void update_rotation_thrusters_visuals()
        {
            // Rotating thster flames -----------------------------------------------------
            if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_powered_ON())
            {
                if (bot_Entity_Drone.Get_Bot_Entity_Drone_Networked().Get_syncVar_is_rotating_thrusters_rotating_RIGHT())
                {
                    // only play if not playing ...
                    if (!list_ps_rotation_thruster_flames_RIGHT[0].isPlaying)
                    {
                        Start_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_RIGHT);
                    }
                    if (list_ps_rotation_thruster_flames_LEFT[0].isPlaying)
                    {
                        Stop_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_LEFT);
                    }

                }
                else
                {
                    if (!list_ps_rotation_thruster_flames_LEFT[0].isPlaying)
                    {
                        Start_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_LEFT);
                    }
                    if (list_ps_rotation_thruster_flames_RIGHT[0].isPlaying)
                    {
                        Stop_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_RIGHT);
                    }
                }
            }
            else
            {
                if (list_ps_rotation_thruster_flames_LEFT[0].isPlaying)
                {
                    Stop_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_LEFT);
                }
                if (list_ps_rotation_thruster_flames_RIGHT[0].isPlaying)
                {
                    Stop_all_ParticleSystems_in_list(list_ps_rotation_thruster_flames_RIGHT);
                }
            }
        }


        /// <summary>
        /// Plays every particle system in the list.
        /// </summary>
        void Start_all_ParticleSystems_in_list(List<ParticleSystem> list_particleSystems)
        {
            for (int i = 0; i < list_particleSystems.Count; i++)
            {
                list_particleSystems[i].Play();
            }
        }

        /// <summary>
        /// Stops every particle system in the list.
        /// </summary>
        void Stop_all_ParticleSystems_in_list(List<ParticleSystem> list_particleSystems)
        {
            for (int i = 0; i < list_particleSystems.Count; i++)
            {
                list_particleSystems[i].Stop();
            }
        }





    }
}
