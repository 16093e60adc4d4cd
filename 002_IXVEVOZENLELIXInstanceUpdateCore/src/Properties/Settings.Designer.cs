namespace IXVEVO.ZENLELIX.InstanceUpdateCore.Properties {
}
