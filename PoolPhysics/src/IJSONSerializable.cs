/*
 * Declared outside any namespace, so implementers anywhere return JSON from Serialize.
 */
using PoolPhysics;

public interface IJSONSerializable {
        JSON Serialize();
}
