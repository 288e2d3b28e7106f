/*
 * Handler signature that passes one SM_GenerationResultModel for the added generation.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_GenerationAdd(SM_GenerationResultModel GenerationResult);
}
