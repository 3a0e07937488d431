/*
 * Produces the server's two values in a password-based proof exchange, doing all arithmetic modulo
 * generatorA. Calls must run Initialize, then Commit, then Respond. Commit stores the offset and
 * commitment that Respond needs, and Respond combines them with the client's validated value.
 */
using System;
using System.Text;

/// <summary>
/// Server side of a password-based key exchange proof.
/// </summary>
internal sealed class ProofBuilder
{
    protected BigNumber generatorA;
    protected BigNumber generatorB;
    protected BigNumber challenge;
    protected EncryptionContext parameters;
    protected IByteSink group;
    protected BigNumber response;
    protected BigNumber offset;
    protected BigNumber commitment;
    protected BigNumber scalar;
    protected BigNumber proof;

    public ProofBuilder()
    {
    }

    public void Initialize(BigNumber generatorA, BigNumber generatorB, BigNumber challenge, IByteSink group, EncryptionContext parameters)
    {
        this.generatorA = generatorA;
        this.generatorB = generatorB;
        this.challenge = challenge;
        this.parameters = parameters;
        this.group = group;
    }

    public BigNumber Commit()
    {
        BigNumber multiplier = ProofMath.CalculateMultiplier(group, generatorA, generatorB);
        offset = ComputeOffset();
        // commitment = (multiplier·challenge mod generatorA + generatorB^offset mod generatorA)
        // mod generatorA, so the sum before the last reduction stays below twice the modulus.
        commitment = multiplier.Multiply(challenge).Mod(generatorA).Add(generatorB.ModPow(offset, generatorA)).Mod(generatorA);
        BigNumber result = commitment;
        return result;
    }

    public BigNumber Respond(BigNumber value)
    {
        // The incoming value goes through ValidatePublicValue before any use, and its result is
        // stored instead of the raw argument.
        response = ProofMath.ValidatePublicValue(generatorA, value);
        scalar = ProofMath.CalculateScalar(group, generatorA, response, commitment);
        proof = ComputeProof();
        BigNumber result = proof;
        return result;
    }

    protected BigNumber ComputeOffset()
    {
        BigNumber result = ProofMath.GeneratePrivateValue(group, generatorA, generatorB, parameters);
        return result;
    }

    private BigNumber ComputeProof()
    {
        // proof = (challenge^scalar · response)^offset mod generatorA, reducing after each step.
        BigNumber result = challenge.ModPow(scalar, generatorA).Multiply(response).Mod(generatorA).ModPow(offset, generatorA);
        return result;
    }
}
