/*
 * Enumerates seven help kinds: empty, ennemy, cur_ennemy, help, error, select, move.
 */
using UnityEngine;

public enum HelpType { empty, ennemy, cur_ennemy, help, error, select, move };
